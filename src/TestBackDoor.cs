/*
 * A test-mode flag and level name; CheckTestLevel adopts a name only if the Xml/Endless/Generate
 * folder under streaming assets holds that name's .xml file, and returns whether it did.
 */
using UnityEngine;
using System.IO;

public class TestBackDoor {

    public static bool isTestMode=false;

    public static string testLevelName="c_m_5";

    public static bool CheckTestLevel ( string tmpLevel ) {
        string xmlPath = Application.streamingAssetsPath + "/Xml/Endless/Generate/" + tmpLevel+".xml";
        if ( !File.Exists ( xmlPath ) ) {
            return false;
        } else {
            testLevelName = tmpLevel;
            return true;
        }
    }
}
