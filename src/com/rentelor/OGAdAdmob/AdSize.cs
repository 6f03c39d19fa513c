/*
 * Describes an ad size as an immutable width and height pair, with three presets that OGAdAdmob
 * passes to the native banner constructor.
 */
using UnityEngine;

namespace com.rentelor.OGAdAdmob
{
	public class AdSize
	{
		/// <summary>
		/// Presets: 320x50 banner, 300x250 rectangle, and 728x90 leaderboard, which OGAdAdmob uses
		/// on tablets.
		/// </summary>
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize Rectangle = new AdSize(300, 250);
		public static readonly AdSize Leaderboard = new AdSize(728, 90);
		
		public AdSize(int width, int height) {
			this.width = width;
			this.height = height;
		}

		private int width;
		public int Width {
			get {
				return width;
			}
		}

		private int height;
		public int Height {
			get {
				return height;
			}
		}
	}

}
