/*
 * Backs a one-button message dialog. refreshView sets the text and stores the callback, and a
 * click runs that callback, if any, before destroying the dialog.
 */
using UnityEngine;

public class DialogOneButtonView : MonoBehaviour
{
    public UILabel contentLabel;

    public UILabel okLabel;

    private CallBack _yesFun;

    void Start()
    {

    }

    void Update()
    {

    }

    private void yesBtnClick()
    {
        if (_yesFun != null)
        {
            _yesFun();
        }
        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="txt"></param>
    /// <param name="yesFun"></param>
    public void refreshView(string txt, CallBack yesFun = null)
    {
        contentLabel.text = txt;
        _yesFun = yesFun;
        okLabel.text = GlobalManager.instance.languageController.GetLanguageByID(76);
    }
}
