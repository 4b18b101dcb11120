/*
 * MonoBehaviour holding a private VideoPlayer field that starts as null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class AlvitroLoader : MonoBehaviour
{
    private VideoPlayer _mPlayer = null;
    
}
