using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the saved-user list: the user name and server, a button that signs in with the
/// stored account and one that deletes it after a confirmation.
/// </summary>
public class ManageUser : MonoBehaviour
{
    [SerializeField] private Text UserName;
    [SerializeField] private Text ServerName;
    [SerializeField] private Button btnUser;
    [SerializeField] private Button btnDelete;

    private USERDATA mUser;

    public void Init(USERDATA user)
    {
        mUser = user;
        UserName.text = user.user_info.username;
        ServerName.text = user.server_info.url;

        btnUser.onClick.AddListener(OnUserClick);
        btnDelete.onClick.AddListener(OnDeleteClick);
    }

    /// <summary>
    /// Loads this user's channels and opens the dashboard.
    /// </summary>
    public void OnUserClick()
    {
        GameController.Instance.GetChannels(mUser.user_info.username + mUser.server_info.url, mUser.server_info.serverurl, false);
    }

    /// <summary>
    /// Asks to confirm, then removes this user from the user store.
    /// </summary>
    public void OnDeleteClick()
    {
        Language lang = GameController.Instance.GetComponent<Language>();
        DialogManager.ShowAlert(lang.DeletePopup, () =>
        {
            GameController.Instance.currentDeleteUser = mUser.user_info.username + mUser.server_info.url;
            GameController.Instance.Delete();
        }, lang.Yes, lang.DeletePopupHeader, MaterialIconHelper.GetIcon(MaterialIconEnum.QUESTION_ANSWER), null, lang.No);
    }
}
