/*
 * Sets up a dialog with an optional title, body text, and either one OK button or an OK/Cancel
 * pair, and runs stored callbacks when those buttons report a press. SetButtonMessage chooses the
 * layout and stores both callbacks; BtnOk and BtnCancel only invoke what was stored.
 */
using UnityEngine;
using System;

public class MessageWindow : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        SINGLE,
        DOUBLE,
    };

    [SerializeField] GameObject m_SingleButtonObj = null;
    [SerializeField] GameObject m_DoubleButtonObj = null;
    [SerializeField] GameObject m_TitleObj = null;

    private BUTTON_TYPE m_ButtonType = BUTTON_TYPE.SINGLE;
    private System.Action m_OkButtonCallback = null;
    private System.Action m_CancelButtonCallback = null;


    void Awake()
    {
    }

    public void SetWindowMessage(string TitleText, string BodyText)
    {
        // Only an exact String.Empty hides the title; a null title takes the first branch.
        if( TitleText != String.Empty ){
            m_TitleObj.SetActive(true);
            transform.gameObject.transform.FindChild("Title/TitleText").GetComponent<UILabel>().text = TitleText;
        }else{
            m_TitleObj.SetActive(false);
        }
        transform.gameObject.transform.FindChild("BodyText").GetComponent<UILabel>().text = BodyText;
    }

    public void SetButtonMessage(string OkButtonText, System.Action OkButtonCallback, string CancelButtonText = null, System.Action CancelButtonCallback = null)
    {
        // The two-button layout needs both the cancel text and the cancel callback; otherwise the
        // single layout is shown, though a non-null cancel callback is still stored.
        if( (CancelButtonText != null) && (CancelButtonCallback != null) )
        {
            m_DoubleButtonObj.transform.FindChild("OkButton/BodyText").GetComponent<UILabel>().text = OkButtonText;
            m_DoubleButtonObj.transform.FindChild("CancelButton/BodyText").GetComponent<UILabel>().text = CancelButtonText;
            m_DoubleButtonObj.SetActive(true);
            m_SingleButtonObj.SetActive(false);
        }
        else
        {
            m_SingleButtonObj.transform.FindChild("OkButton/BodyText").GetComponent<UILabel>().text = OkButtonText;
            m_SingleButtonObj.SetActive(true);
            m_DoubleButtonObj.SetActive(false);
        }

        m_OkButtonCallback = OkButtonCallback;
        m_CancelButtonCallback = CancelButtonCallback;
    }

    void BtnOk()
    {
        // Callbacks stay stored after running, so a repeated press calls them again.
        if( m_OkButtonCallback != null ){
            m_OkButtonCallback();
        }
    }
    void BtnCancel()
    {
        if( m_CancelButtonCallback != null ){
            m_CancelButtonCallback();
        }
    }
}
