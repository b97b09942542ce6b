/*
 * Loading animation that swaps the fish sprite between two frames each time about 0.2 seconds of
 * time have accumulated in FixedUpdate.
 */
using UnityEngine;

public class FishWindowController : MonoBehaviour
{
    public UISprite fish;

    private float nowValue = 0;

    //变换时间
    private float changeValue = 0.2f;
    /// <summary>
    /// Selects which frame the next swap shows, and flips after each swap.
    /// </summary>
    private bool now = true;
    
    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        if (fish != null)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. At 0.02, a swap happens
            // roughly every tenth step.
            nowValue += Time.deltaTime;
            if (nowValue >= changeValue)
            {
                nowValue = 0;
                Change();
            }
        }
            
    }

    void Change()
    {
        if (now)
        {
            fish.spriteName = "loading_fish04";
        }
        else
        {
            fish.spriteName = "loading_fish03";
        }
        now = !now;
    }
}
