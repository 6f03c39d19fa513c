using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OGSceneMgr : MonoBehaviour
{
    /** Scenes */
    public GameScene Game;
    public HomeScene Home;
    public FailScene Fail;
    public PauseScene Pause;

    /** Prop */
    private OGBaseScene[] m_scenes;

    public void Init( ) {
        // Collects every OGBaseScene in the loaded scene once; scenes created later are not seen
        // by GoToScene or PopupScene.
        m_scenes = FindObjectsOfType<OGBaseScene>();
        foreach ( var scene in m_scenes ) {
            scene.Init();
        }
    }

    /// <summary>
    /// For switching scenes from one to another
    /// When you switch to scene，all other scenes will disable
    /// </summary>
    public void GoToScene<T>() {
        DisableAllScenes();
        var scene = GetScene<T>();
        // A missing scene still leaves all scenes disabled, since DisableAllScenes already ran.
        if ( scene != null ) {
            scene.SetViewActive( true );
        } else {
            Debug.LogError( "Scene [ " + typeof( T ).Name + " ] not found!" );
        }
    }

    /// <summary>
    /// For popup scene on the top of the others scene
    /// When you are popup some scene，it will not disable other scenes
    /// </summary>
    public void PopupScene<T>() {
        var scene = GetScene<T>();
        if ( scene != null ) {
            scene.SetViewActive( true );
        } else {
            Debug.LogError( "Scene [ " + typeof( T ).Name + " ] not found!" );
        }
    }

    public OGBaseScene GetScene<T>() {
        foreach ( var scene in m_scenes ) {
            // Exact type match, so a subclass of T is not returned; with several scenes of one
            // type the first found wins.
            if ( scene.GetType() == typeof( T ) ) {
                return scene;
            }
        }
        return null;
    }

    public void DisableAllScenes() {
        foreach ( var scene in m_scenes ) {
            scene.SetViewActive( false );
        }
        // The game canvas is turned back on after every disable, so the game view stays visible
        // under any scene that is switched to.
        Game.m_canvas.SetActive( true );
    }
}
