/*
 * Editor-only debug panel for faking the premium state. One button toggles the panel, one flips
 * the value that Auth returns in the editor, and one flips IsPremiumAccount directly, which fires
 * AuthEvent like a real result. Labels are refreshed on each toggle and click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugTools : MonoBehaviour
{
    public Button DebugToolsButton;
    private bool DebugToolsPanelShow = false;
    public GameObject DebugToolsPanel;
    public Text CurrentState;
    public Button AuthReturnButton;
    public Button AuthChangeButton;

    /// <summary>
    /// Copied once from _DebugAuthReturn when the class is initialized; after that, this copy is
    /// flipped here and pushed back through DebugAuthReturnSet.
    /// </summary>
    static bool AuthReturn = ValraDex.AlvitroHelper._DebugAuthReturn;

    private void Awake()
    {
        // Outside the Windows editor the whole object is disabled; in the editor it survives scene
        // loads.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            gameObject.SetActive(false);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }
    void OnShowPanel()
    {
        CurrentState.text = "Auth : " + ValraDex.AlvitroHelper.IsPremiumAccount;

        Text AuthReturnText = AuthReturnButton.GetComponentInChildren<Text>();
        AuthReturnText.text = "Auth Return :" + AuthReturn;

        bool authState = ValraDex.AlvitroHelper.IsPremiumAccount;
        Text AuthChangeText = AuthChangeButton.GetComponentInChildren<Text>();
        AuthChangeText.text = "Auth Change :" + authState + "->" + !authState;
    }
    // Start is called before the first frame update
    void Start()
    {

        DebugToolsButton.onClick.AddListener(() => {

            // The panel is toggled first, and OnShowPanel runs on both show and hide, so the
            // labels are current whenever it opens.
            DebugToolsPanel.SetActive(!DebugToolsPanelShow);
            DebugToolsPanelShow = !DebugToolsPanelShow;

            OnShowPanel();
        });

        Text AuthReturnText = AuthReturnButton.GetComponentInChildren<Text>();
        AuthReturnText.text = "Auth Return :" + AuthReturn;
        AuthReturnButton.onClick.AddListener(() => {

            AuthReturn = !AuthReturn;
            AuthReturnOnClick(AuthReturn);

            Text AuthButtonText = AuthReturnButton.GetComponentInChildren<Text>();
            AuthButtonText.text = "Auth Return :" + AuthReturn;

        });

        bool authState = ValraDex.AlvitroHelper.IsPremiumAccount;
        Text AuthChangeText = AuthChangeButton.GetComponentInChildren<Text>();
        AuthChangeText.text = "Auth Change :" + authState + "->" + !authState;
        AuthChangeButton.onClick.AddListener(() =>
        {
            bool _authState = ValraDex.AlvitroHelper.IsPremiumAccount;
            // Example: premium is false, so AuthChange(true) runs and the label becomes
            // "True->False", showing the new state and the state the next click will set.
            AuthChange(!_authState);

            Text _AuthChangeText = AuthChangeButton.GetComponentInChildren<Text>();
            _AuthChangeText.text = "Auth Change :" + !_authState + "->" + _authState;

            CurrentState.text = "Auth : " + ValraDex.AlvitroHelper.IsPremiumAccount;
        });


        CurrentState.text = "Auth : " + ValraDex.AlvitroHelper.IsPremiumAccount;
    }

    static public void AuthReturnOnClick(bool authReturn)
    {
        ValraDex.AlvitroHelper.DebugAuthReturnSet(authReturn);
    }

    static public void AuthChange(bool authValue)
    {
        ValraDex.AlvitroHelper.DebugAuthChange(authValue);
    }
}
