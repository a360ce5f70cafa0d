/*
 * Hands out map names made of "el" plus a number, through a cached list of the next five. Numbers
 * run in order from 1 to 300 and then come at random. Progress is stored in PlayerPrefs under
 * "CurMapIndex", and curMapIndex is only a working copy reloaded before each list is built. reset
 * or resetOne should run first, so the count starts at zero and the list is filled.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

public class GlobelMap {

    bool isFirstTimeReset = true;
    bool isOutTheMaxMap = false; 
    int nextMapIndex;

    int maxMap = 300; //1~300
    int curMapIndex;

    int fiveMapIndex;

    List<string> _NextFiveMap;

    public void resetOne() {
        // Only the first call on an instance resets; later calls do nothing.
        if (isFirstTimeReset) {
            isFirstTimeReset = false;
            reset();
        }
    }

    public void reset() { 
        isOutTheMaxMap = false;
        setCurMapIndex(0);

        if (NextFiveMap != null)
        {
            NextFiveMap.Clear();
            NextFiveMap = null;
        }

        fiveMapIndex = 0;
        getNextFiveMapList();
    }

    public string getCurRunMap()
    {
        return "el" + getCurMapIndex();
    }

    private string getNextRunMap()
    {
        if (isOutTheMaxMap)
        {
            return getNextMapByRandom();
        }
        else
        {
            return getNextMapByOrder();
        }  
    }
    private string getNextMapByRandom()
    {
        // Random.Range with int arguments excludes the maximum, so this gives el1 to el300.
        return "el" + UnityEngine.Random.Range(1, maxMap + 1);
    }

    private string getNextMapByOrder()
    {
        curMapIndex ++;
        nextMapIndex = curMapIndex;
        string nextMap = "el";
        // Once past 300 the flag stays set until reset, so every later name is random.
        if (nextMapIndex > maxMap)
        {
            isOutTheMaxMap = true;
            return getNextMapByRandom();
        }
        else
        {
            nextMap += nextMapIndex;
        }
        return nextMap;

    }

    private List<string> NextFiveMap
    {
        get
        {
            if (_NextFiveMap == null)
                _NextFiveMap = new List<string>();
            return _NextFiveMap;
        }
        set
        {
            _NextFiveMap = value;
        }

    }

    /// <summary>
    /// get the future Five Map List (List has 5 map)
    /// </summary>
    public List<string> getNextFiveMapList()
    {
        // The getter never returns null, so the list is rebuilt only when it holds fewer than five
        // names. Building starts from the stored count, so a stored 0 gives el1 to el5.
        if (NextFiveMap == null || NextFiveMap.Count < 5)
        {
            NextFiveMap = new List<string>();
            curMapIndex = getCurMapIndex();
            for (int i = 0; i < 5; i++)
             {
                 NextFiveMap.Add(getNextRunMap());
             }
        }
         return NextFiveMap;
    }

    public string getNextMapName_fivemap()
    {
        // Once five names are used, the list is rebuilt from the stored count, which each call
        // raises by one. After reset, five calls give el1 to el5, and the sixth rebuilds the list
        // and gives el6.
        if (fiveMapIndex > (5-1) || fiveMapIndex < -1 || NextFiveMap.Count < 5)
        {
            fiveMapIndex = 0;
            NextFiveMap.Clear();
            getNextFiveMapList();
        }
        string mapName = getNextFiveMapList()[fiveMapIndex];
        addCurMapIndex();
        fiveMapIndex++;

        return mapName;
    }


    /// <summary>
    /// Rebuilds the list from the stored count without raising it, and rewinds fiveMapIndex so the
    /// next getNextMapName_fivemap returns this list's first name.
    /// </summary>
    public List<string> getNextFiveFriendList_social () {
        NextFiveMap.Clear();
        curMapIndex = getCurMapIndex();
        for (int i = 0; i < 5; i++) {
            NextFiveMap.Add(getNextRunMap());
        }

        fiveMapIndex = 0;

        return NextFiveMap;
    }

    public string getNextFiveFriendList () {
        return JsonWriter.Serialize(getNextFiveFriendList_social());

    }

    private void addCurMapIndex()
    {

        PlayerPrefs.SetInt("CurMapIndex", PlayerPrefs.GetInt("CurMapIndex") + 1);
    }

    private void setCurMapIndex(int index)
    {
        PlayerPrefs.SetInt("CurMapIndex", index);
    }

    private int getCurMapIndex()
    {
        return PlayerPrefs.GetInt("CurMapIndex");
    }
}
