// Stand-in for the EasyFontTextMesh asset: a text mesh component that holds its text, size and
// anchor (nothing is drawn).
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public enum TEXT_ANCHOR { UpperLeft, UpperRight, UpperCenter, MiddleLeft, MiddleRight, MiddleCenter, LowerLeft, LowerRight, LowerCenter }

    [SerializeField] string text = "";
    [SerializeField] float size = 32;
    [SerializeField] TEXT_ANCHOR anchor = TEXT_ANCHOR.MiddleCenter;

    public string Text { get => text; set => text = value; }
    public float Size { get => size; set => size = value; }
    public TEXT_ANCHOR Textanchor { get => anchor; set => anchor = value; }
}
