/*
 * Backs a yes/no dialog. refreshView sets the message, stores one callback per button and labels
 * the buttons from language text IDs 74 and 75. Each click runs only its own callback, skipping a
 * null one, and then destroys the dialog, so at most one of the two callbacks ever runs.
 */
using UnityEngine;

public class DialogTwoButtonView : MonoBehaviour
{
    public UILabel contentLabel;

    public UILabel yesLabel;

    public UILabel noLabel;

    private CallBack _yesFun;
    private CallBack _noFun;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void noBtnClick()
    {
        if (_noFun != null)
        {
            _noFun();
        }
        NGUITools.Destroy(gameObject);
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
    /// <param name="noFun"></param>
    public void refreshView(string txt, CallBack yesFun=null, CallBack noFun=null)
    {
        contentLabel.text = txt;
        _yesFun = yesFun;
        _noFun = noFun;
        yesLabel.text = GlobalManager.instance.languageController.GetLanguageByID(74);
        noLabel.text= GlobalManager.instance.languageController.GetLanguageByID(75);
    }
}
