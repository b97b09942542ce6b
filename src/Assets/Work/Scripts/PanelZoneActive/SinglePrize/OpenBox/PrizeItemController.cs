/*
 * One lottery tile. SetInfo stores the lottery id and the two finish callbacks. The first click
 * sends UseLottery with that id, and later clicks are ignored because state is never cleared. A
 * response code "0" reveals win and calls the ok callback; any other code or a failed request
 * reveals lost and calls the fail callback. SetEnd shows the ended state.
 */
using UnityEngine;

public class PrizeItemController : MonoBehaviour 
{
    public delegate void CallBack();

    public CallBack theFinishOk;
    public CallBack theFinishFail;

    private string id = string.Empty;
    
    public GameObject hide;
    public GameObject win;
    public GameObject lost;
    public GameObject end;
    bool state = false;

	void Start () 
    {
	
	}
	void Update () 
    {
	
	}

    //set all callback 
    public void SetInfo(CallBack ok, CallBack fail,string info)
    {
        theFinishOk = ok;
        theFinishFail = fail;
        id = info;
    }

    public void OnClickJoin()
    {
        if (state==false)
        {
            state = true;
            GetServerDataControler.GDC.UseLottery(this.gameObject, id);
        }
    }

    //Join the prize success
    public void GetPrizeSuccess(string code)
    {
        if (code == "0")
        {
            hide.DisActiveObj();
            lost.DisActiveObj();
            win.ActiveObj();
            theFinishOk();
        }
        else {
            hide.DisActiveObj();
            win.DisActiveObj();
            lost.ActiveObj();
            theFinishFail();
        }
    }

    //Join the prize fail
    public void GetPrizeFail()
    {
        hide.DisActiveObj();
        win.DisActiveObj();
        lost.ActiveObj();
        theFinishFail();
    }

    //end , can not click anything
    public void SetEnd()
    {
        // Shows only the end view, hiding the hidden, win and lost views.
        hide.DisActiveObj();
        win.DisActiveObj();
        lost.DisActiveObj();
        end.ActiveObj();
    }
}
