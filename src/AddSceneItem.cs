/*
 * Creates the scene-choice entries under a UIGrid and gives each one a scene name and a numbered
 * object name. All entries start with panel, button message and collider off. SceneItemShow turns
 * input back on for every entry and then loads the entry found by the name "1Desert", so that
 * lookup must stay in step with the name set in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddSceneItem : MonoBehaviour
{

    public GameObject item;//放置4个场景的表
    private List<GameObject> items;//表结构
    void Start()
    {
        items = new List<GameObject>();
        //循环加载场景
        for (int i = 0; i < 3; i++)
        {
            //加载到场景结构
            GameObject level = (GameObject)GameObject.Instantiate(item);
            switch (i)
            {
                //放置好场景名称，放置到网格里，禁用操作直到结构调整好后再恢复
                case 0:
                    level.GetComponentInChildren<InitSceneChoiceItem>().InitItem("Desert");
                    // SceneItemShow finds this object by this exact name.
                    level.name = "1Desert";
                    break;
                case 1:
                    level.GetComponentInChildren<InitSceneChoiceItem>().InitItem("Easter");
                    level.name = "2Easter";
                    break;
                case 2:
                    level.GetComponentInChildren<InitSceneChoiceItem>().InitItem("Paris");
                    level.name = "3Paris";
                    break;
                case 3:
                    level.GetComponentInChildren<InitSceneChoiceItem>().InitItem("GreatWall");
                    level.name = "4GreatWall";
                    break;
            }
            //加入grid
            level.transform.parent = this.transform;
            //停用操作等待结构调整
            level.GetComponent<UIPanel>().enabled = false;
            level.GetComponent<UIButtonMessage>().enabled = false;
            level.collider.enabled = false;
            items.Add(level);
        }
        //结构调整，在最后加载在第二句，让一级场景表在开始，会跟不上层级
        GetComponent<UIGrid>().repositionNow = true;
    }

    public void SceneItemShow()
    {
        foreach (GameObject a in items)
        {
            a.GetComponent<UIPanel>().enabled = true;
            a.GetComponent<UIButtonMessage>().enabled = true;
            a.collider.enabled = true;
        }
        // GameObject.Find only returns active objects, so the Desert entry must already be built
        // and active when this runs.
        GameObject.Find("1Desert").GetComponent<InitSceneChoiceItem>().LoadScene();
    }

    public void SceneItemHide()
    {
        foreach (GameObject a in items)
        {
            a.GetComponent<UIPanel>().enabled = false;
            a.GetComponent<UIButtonMessage>().enabled = false;
            a.collider.enabled = false;
        }
    }
}
