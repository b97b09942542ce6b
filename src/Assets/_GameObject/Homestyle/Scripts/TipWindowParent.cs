/*
 * A tip window that destroys its own game object when closed, either immediately or five seconds
 * after WaitClose is called.
 */
using UnityEngine;


public class TipWindowParent : MonoBehaviour
{
    public TipWindowParent()
    {

    }

    void Start()
    {
    }

    void Update()
    {


    }

    //点击关闭
    public void OnClickClose()
    {
        if (gameObject != null)
        {
            ToolScript.DestoryGameobjectList(gameObject);
        }
    }

    public void WaitClose()
    {
        Invoke("OnClickClose", 5.0f);
    }
}
