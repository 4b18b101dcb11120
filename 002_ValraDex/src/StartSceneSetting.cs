using UnityEngine;
using UnityEngine.SceneManagement;

public class StartSceneSetting : MonoBehaviour
{
    
    /// <summary>
    /// Runs at startup; if the game was launched from another scene and the global object doesn't
    /// exist yet, it switches to AlvitroInit first.
    /// </summary>
    [RuntimeInitializeOnLoadMethod()]
    public static void Initialize()
    {
        if(SceneManager.GetActiveScene().name == "AlvitroInit")
        {
            return;
        }

        if (ValraDex.AlvitroGlobal._alvitroGlobal == null)
        {
            SceneManager.LoadScene("AlvitroInit");
        }
        
    }
}
