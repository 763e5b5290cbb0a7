/*
 * Holds the NGUI toolbar pieces, grouped in serializable structs, and controls their visibility
 * and anchors. Init places the top and bottom bars for the device through ToolbarSetting,
 * initializes their fades, and hides the bars, the text frame and both button groups.
 * ChangeBtnMode then chooses between the move and action groups, and ChangeBtnAction and
 * ChangeBtnMove show at most one button inside a group. RePosition puts both bars back at their
 * base anchors.
 */
using UnityEngine;

public class UI_Toolbar : MonoBehaviour
{
    public GameObject obj;
    
    //各オブジェクト。
    public TopToolbar top;
    public BottomToolbar bottom;
    public BtnMove move;
    public BtnAction action;
    
    [System.Serializable]
    //上のツールバー
    public struct TopToolbar
    {
        public GameObject obj;
        public GameObject menu;
        public GameObject hint;
        public GameObject location_frame;
        public UILabel location_label;
    }
    
    [System.Serializable]
    //下のツールバー
    public struct BottomToolbar
    {
        public GameObject obj;
        public GameObject text_frame;
        public GameObject chara_frame;
    }
    
    [System.Serializable]
    //ボタンの移動関係
    public struct BtnMove
    {
        public GameObject obj;
        public GameObject btn_left;
        public GameObject btn_right;
        public GameObject btn_center;
    }
    
    [System.Serializable]
    //ボタンのアクション関係
    public struct BtnAction
    {
        public GameObject obj;
        public GameObject btn_tap;
        public GameObject btn_back;
        public GameObject btn_close;
    }


    /// <summary>
    /// ツールバーの初期化
    /// </summary>
    public void Init()
    {
        //利端末に合わせてツールバーのサイズを調整。
        ToolbarSetting();
        top.obj.GetComponent<UI_Fade>().Init();
        bottom.obj.GetComponent<UI_Fade>().Init();
        top.obj.SetActive(false);
        bottom.obj.SetActive(false);
        move.obj.SetActive(false);
        action.obj.SetActive(false);

        bottom.text_frame.SetActive(false);
    }

    public void ToolbarSetting()
    {
        // Pixel offsets from Act.ActData, added on top of the 256 pixel bar height below.
        int top_anchor = Act.ActData.GetInt("tool_top");
        int bottom_anchor = Act.ActData.GetInt("tool_bottom");

        UI2DSprite top_sprite = top.obj.GetComponent<UI2DSprite>();
        UI2DSprite bottom_sprite = bottom.obj.GetComponent<UI2DSprite>();

        // Stage -1 gets zero offsets, but the device checks after this still run and can overwrite
        // these anchors.
        if(GameEngine.stage_num == -1)
        {
            top_sprite.topAnchor.absolute = 0;
            top_sprite.bottomAnchor.absolute = -1 * 256;

            bottom_sprite.topAnchor.absolute = 256;
            bottom_sprite.bottomAnchor.absolute = 0;
        }

        // use_terminal defaults to "smartphone", so an unset preference takes this branch. With
        // top_anchor 40, the top bar's edges become -40 and -296, still 256 apart.
        if(PlayerPrefs.GetString("use_terminal","smartphone") == "smartphone")
        {
            top_sprite.topAnchor.absolute = -1 * top_anchor;
            top_sprite.bottomAnchor.absolute = -1 * 256 + (-1 * top_anchor);

            bottom_sprite.topAnchor.absolute = 256 + bottom_anchor;
            bottom_sprite.bottomAnchor.absolute = bottom_anchor;
        }
        else if(PlayerPrefs.GetString("use_terminal","smartphone") == "and_tablet")
        {
            top_sprite.topAnchor.absolute = -1 * top_anchor;
            top_sprite.bottomAnchor.absolute = -1 * 256 + (-1 * top_anchor);

            bottom_sprite.topAnchor.absolute = 256 + bottom_anchor;
            bottom_sprite.bottomAnchor.absolute = bottom_anchor;
        }
        else if(PlayerPrefs.GetString("use_terminal","smartphone") == "ios_tablet")
        {
            // On this device only the bottom bar moves, using its own offset; the top bar keeps
            // the anchors it already had.
            bottom_anchor = Act.ActData.GetInt("tool_bottom_ipad");

            bottom_sprite.topAnchor.absolute = 256 + bottom_anchor;
            bottom_sprite.bottomAnchor.absolute = bottom_anchor;
        }
    }
    
    /// <summary>
    /// ツールバーの操作ボタンを変更する。
    /// </summary>
    /// <param name="mode">変更モード</param>
    public void ChangeBtnMode(string mode)
    {
        // Any other mode leaves both groups as they are.
        if(mode == "action")
        {
            move.obj.SetActive(false);
            action.obj.SetActive(true);
        }
        else if(mode == "move")
        {
            move.obj.SetActive(true);
            action.obj.SetActive(false);
        }
    }
    
    public void ChangeBtnAction(string btn_name)
    {
        // All three are hidden first, so at most one stays visible, and an unknown name leaves
        // none.
        action.btn_tap.SetActive(false);
        action.btn_back.SetActive(false);
        action.btn_close.SetActive(false);

        if(btn_name == "tap")
        {
            action.btn_tap.SetActive(true);
        }
        else if(btn_name == "back")
        {
            action.btn_back.SetActive(true);
        }
        else if(btn_name == "close")
        {
            action.btn_close.SetActive(true);
        }
    }
    
    public void ChangeBtnMove(int screen_num)
    {
        move.btn_left.SetActive(false);
        move.btn_right.SetActive(false);
        move.btn_center.SetActive(false);

        // Screen 0 shows the left button, screen 1 the right, and screen 2 the center one only on
        // stage 8; any other number shows no move button.
        switch(screen_num)
        {
            case 0:
                move.btn_left.SetActive(true);
                break;
            case 1:
                move.btn_right.SetActive(true);
                break;
            case 2:
                if(GameEngine.stage_num == 8)
                {
                    move.btn_center.SetActive(true);
                }
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            default:
                break;
        }
    }

    public void ChangeLocationLabel(string name)
    {
        top.location_label.text = name;
    }
    
    //ツールバーの位置を戻す。
    public void RePosition()
    {
        // Same anchors as the stage -1 case in ToolbarSetting: a zero offset with the 256 pixel
        // height.
        UI2DSprite top_sprite = top.obj.GetComponent<UI2DSprite>();
        UI2DSprite bottom_sprite = bottom.obj.GetComponent<UI2DSprite>();

        top_sprite.topAnchor.absolute = 0;
        top_sprite.bottomAnchor.absolute = -1 * 256;

        bottom_sprite.topAnchor.absolute = 256;
        bottom_sprite.bottomAnchor.absolute = 0;
    }

}
