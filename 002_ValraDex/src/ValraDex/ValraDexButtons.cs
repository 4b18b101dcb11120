/*
 * ValraDexButtons wires a parent button and a store button to Alvitro.Show and Alvitro.ShowMarket,
 * and ValraDexUIRoot shows or hides that button set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ValraDex
{
    public class ValraDexButtons : MonoBehaviour
    {
        public Button parentButton;
        public Button appstoreButton;

        public void Awake()
        {
            // Listeners are added in Awake, so both button fields need to be assigned before then.
            parentButton.onClick.AddListener(() => { Alvitro.Show(); });
            appstoreButton.onClick.AddListener(() => { Alvitro.ShowMarket(); });
        }
    }

    public class ValraDexUIRoot : MonoBehaviour
    {
        public ValraDexButtons valraDexUI;
        
        public Sprite sprite1_1;
        public Sprite sprite1_2;
        public Sprite sprite2_1;
        public Sprite sprite2_2;
        public Sprite sprite3_1;
        public Sprite sprite3_2;
        public Sprite sprite4_1;
        public Sprite sprite4_2;

        public void Awake()
        {


        }

        public void ShowSDKUI(bool bShow)
        {
            // Toggling the GameObject hides or shows both buttons together.
            valraDexUI.gameObject.SetActive(bShow);
        }

    }
}
