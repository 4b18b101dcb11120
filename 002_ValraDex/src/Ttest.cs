/*
 * At Start, sets the skin emotion of the referenced Teeth_General to happy.
 */
using UnityEngine;

public class Ttest : MonoBehaviour {
    public Teeth_General prefab_T;

    // Use this for initialization
    void Start () {
        SetBeach();
    }

    public void SetBeach() {
        prefab_T.script_Teeth_Skin.CurrentEmotion = Teeth_Skin_Emotion.EMOTION_TYPE.happy;
    }
}
