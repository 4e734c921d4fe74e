/*
 * Handles the start screen. The start button's click is wired to OnSubmit only while the component
 * is enabled. OnSubmit turns the labels selected in the hero and map drop-down menus into string
 * ids, stores them in GameController and loads the "Demo" scene.
 */
using UnityEngine;
public class StartController : MonoBehaviour
{
    public tk2dUIItem m_StartButton;//开始按钮
    public tk2dUIDropDownMenu m_HeroMenu;
    public tk2dUIDropDownMenu m_MapMenu;
    /// <summary>
    /// Replaces whatever menus were assigned in the inspector with those on the objects named
    /// DropDownMenuHero and DropDownMenuMap.
    /// </summary>
    void Start()
    {
        GameObject _DropDownMenuHero = GameObject.Find("DropDownMenuHero");
        GameObject _DropDownMenuMap = GameObject.Find("DropDownMenuMap");
        m_HeroMenu = _DropDownMenuHero.GetComponent<tk2dUIDropDownMenu>();
        m_MapMenu = _DropDownMenuMap.GetComponent<tk2dUIDropDownMenu>();
    }

    void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable keeps one handler per enabled
        // period, so disabling and re-enabling does not make a click fire OnSubmit twice.
        m_StartButton.OnClick += OnSubmit;
    }
    void OnDisable()
    {
        m_StartButton.OnClick -= OnSubmit;
    }
    void OnSubmit()
    {
        //更换英雄
        string _HeroID = "0";
        // Hero labels map to ids "0" through "14" in order; a label matching none of them leaves
        // the default "0".
        if (m_HeroMenu.SelectedItem == "星矢")
        {
            _HeroID = "0";
        }
        else if (m_HeroMenu.SelectedItem == "阿拉妹")
        {
            _HeroID = "1";
        }
        else if (m_HeroMenu.SelectedItem == "春丽")
        {
            _HeroID = "2";
        }
        else if (m_HeroMenu.SelectedItem == "初音")
        {
            _HeroID = "3";
        }
        else if (m_HeroMenu.SelectedItem == "水冰月")
        {
            _HeroID = "4";
        }
        else if (m_HeroMenu.SelectedItem == "葫芦娃")
        {
            _HeroID = "5";
        }
        else if (m_HeroMenu.SelectedItem == "机器猫")
        {
            _HeroID = "6";
        }
        else if (m_HeroMenu.SelectedItem == "凌波丽")
        {
            _HeroID = "7";
        }
        else if (m_HeroMenu.SelectedItem == "擎天柱")
        {
            _HeroID = "8";
        }
        else if (m_HeroMenu.SelectedItem == "塞巴")
        {
            _HeroID = "9";
        }
        else if (m_HeroMenu.SelectedItem == "孙悟空")
        {
            _HeroID = "10";
        }
        else if (m_HeroMenu.SelectedItem == "塞亚人")
        {
            _HeroID = "11";
        }
        else if (m_HeroMenu.SelectedItem == "樱木花道")
        {
            _HeroID = "12";
        }
        else if (m_HeroMenu.SelectedItem == "不知火舞")
        {
            _HeroID = "13";
        }
        else if (m_HeroMenu.SelectedItem == "蓝妹妹")
        {
            _HeroID = "14";
        }
        // The hero goes through GameController.m_HeroID, as the map through GameController.m_MapID.
        GameController.m_HeroID = _HeroID;
        //更换地图
        string _MapID = "1";
        // Map labels give "1" through "5", and an unmatched label keeps "1". SenceController uses
        // "2" and "5" to add obstacle prefabs.
        if (m_MapMenu.SelectedItem == "勇敢草原")
        {
            _MapID = "1";
        }
        else if (m_MapMenu.SelectedItem == "食人部落")
        {
            _MapID = "2";
        }
        else if (m_MapMenu.SelectedItem == "流浪孤岛")
        {
            _MapID = "3";
        }
        else if (m_MapMenu.SelectedItem == "惊魂马戏团")
        {
            _MapID = "4";
        }
        else if (m_MapMenu.SelectedItem == "混乱空间站")
        {
            _MapID = "5";
        }
        GameController.m_MapID = _MapID;
        // The scene is loaded only after both ids are stored in the static fields, so the next
        // scene can read them.
        Application.LoadLevel("Demo");
    }
}
