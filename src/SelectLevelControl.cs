/*
 * Builds the level-select grid at start, cloning the btLevel prefab six times under this object
 * and giving each ButtonLevelControl its 1-based level number; onClickBack plays this object's
 * hide animation and the menu's show animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelControl : MonoBehaviour {

    private static SelectLevelControl _instance;
    public Animator yourAnimator;    
    public Button btLevel;

    protected SelectLevelControl()
    {
    }

    public void Start()
    {
        _instance = this;
        yourAnimator = this.gameObject.GetComponent<Animator>();
        initLevel();
    }

    public static SelectLevelControl Instance
    {
        get { return _instance; }
    }

    public void Update()
    {
    }

    private void initLevel ()
    {
        int px = -260;
        int py = 125;
        // Five buttons per row, 130 apart from x -260, with rows 165 apart: level 0 opens the
        // first row at y -40, and level 5 starts a second at y -205.
        for (int level = 0; level < 6; level++)
        {
            if (level % 5 == 0)
            {
                px = -260;
                py = py - 165;
            }
            initLevel((level + 1), px, py);
            px = px + 130;
        }
    }

    private void initLevel(int level, int x, int y)
    {              
        var go = (Button)Object.Instantiate(btLevel, new Vector3(x, y, 0), Quaternion.identity);
        // Passing false makes x and y local offsets within the parent.
        go.transform.SetParent(this.transform, false);
        ButtonLevelControl b = go.GetComponent<ButtonLevelControl>();
        b.init(level);                      
    }

    public void onClickBack()
    {
        yourAnimator.Play("hideSelectLevel");
        MenuControl.Instance.yourAnimator.Play("ShowMenu");
    }

}
