/*
 * BtnClose plays the UI close sound and destroys the panel; BtnChange only shows message 210090.
 */
using UnityEngine;

public class UIPastorClose : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void BtnClose()
    {
        SoundManageTools.s_SoundManageTools.OnPlayUISound(SoundManage.UIMode.UIClose);
        Destroy(this.gameObject);
    }
    public void BtnChange()
    {
        UIMsgControl.s_UIMsgControl.setMsg("210090", false, null,false);
    }
}
