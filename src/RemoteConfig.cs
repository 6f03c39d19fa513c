/*
 * Empty subclass of RemoteConfigTech; construction defers entirely to the base.
 */
#pragma warning disable 0414 // CS compiler

using UnityEngine;


public class RemoteConfig : RemoteConfigTech {

	public RemoteConfig() : base() { }

}
