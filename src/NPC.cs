/*
 * Marks AI-controlled runners with a name label and a thin vertical line with a short crossbar
 * above the character. Start builds the lines but keeps them hidden until the
 * "CameraFadeEffectOver" notification arrives. That handler sets the flag that lets Update place
 * the lines and OnGUI draw the label. The colours are white when the level name starts with "u" or
 * "c", and black otherwise. Non-AI runners get none of this.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    private LineRenderer line;

    private LineRenderer barLine;

    private string userName = string.Empty;

    private bool isCameraFadeOutOver;

    /// <summary>
    /// Hides the lines until the fade ends. Non-AI runners have no lines, so for them the method
    /// returns first.
    /// </summary>
    private void CameraFadeEfeectStart()
    {
        if (!GetComponent<NewFingerControl>().isAI)
        {
            return;
        }
        this.line.renderer.enabled = false;
        if (this.barLine != null)
        {
            this.barLine.renderer.enabled = false;
        }
    }

    private void OnGUI()
    {
        if (!this.isCameraFadeOutOver)
        {
            return;
        }
        if (base.GetComponent<NewFingerControl>().info == null)
        {
            return;
        }
        if (!this.GetComponent<NewFingerControl>().isAI)
        {
            return;
        }
        // The label anchor is 220 units above the runner and 10 units to its left.
        // WorldToScreenPoint measures y from the bottom of the screen and GUI measures it from the
        // top, hence the flip: on a 720-pixel screen, y 500 becomes 220.
        Vector3 labelAnchor = new Vector3(base.transform.position.x - 10f, 
            base.transform.position.y + 220f, base.transform.position.z);
        Vector2 screenPos = Camera.main.WorldToScreenPoint(labelAnchor);
        screenPos = new Vector2(screenPos.x, Screen.height - screenPos.y);
        GUIStyle labelStyle = new GUIStyle();
        if (GlobelMember.LoadedLevel.Substring(0, 1) == "u" ||
            GlobelMember.LoadedLevel.Substring(0, 1) == "c")
        {
            labelStyle.normal.textColor = Color.white;
        }
        else
        {
            labelStyle.normal.textColor = Color.black;
        }
        // The font scales with screen height: 720 pixels give size 24. The 100-wide rect starts 30
        // pixels left of the point and the text is centred, so the name is centred 20 pixels to
        // the right of it.
        labelStyle.fontSize = Screen.height / 30;
        labelStyle.alignment = TextAnchor.UpperCenter;
        GUI.Label(new Rect(screenPos.x - 30f, screenPos.y, 100f, 30f), this.userName, 
            labelStyle);
    }

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "CameraFadeEffectOver");
        if (!base.GetComponent<NewFingerControl>().isAI)
        {
            this.CameraFadeEfeectStart();
            return;
        }
        this.line = base.gameObject.AddComponent<LineRenderer>();
        this.line.SetWidth(1f, 1f);
        this.line.SetVertexCount(2);
        // LoadedLevel must hold at least one character, or Substring throws.
        if (GlobelMember.LoadedLevel.Substring(0, 1) == "u" || 
            GlobelMember.LoadedLevel.Substring(0, 1) == "c")
        {
            this.line.SetColors(Color.white, Color.white);
            this.line.material.color = Color.white;
        }
        else
        {
            this.line.SetColors(Color.black, Color.black);
            this.line.material.color = Color.black;
        }
        this.line.renderer.enabled = true;
        // The runner that the camera follows is labelled "You"; the others use their info name.
        this.userName = (base.transform == 
            Camera.mainCamera.GetComponent<CameraMoveControl>().bodhi ? "You" : 
            base.GetComponent<NewFingerControl>().info.name);
        // The crossbar goes on the first transform whose name differs from this object's own. If
        // there is none, barLine stays null, and every later use checks for that.
        foreach (Transform child in base.gameObject.GetComponentsInChildren
            <Transform>())
        {
            if (child.name == base.gameObject.name)
            {
                continue;
            }
            this.barLine = child.gameObject.AddComponent<LineRenderer>();
            this.barLine.SetWidth(1f, 1f);
            this.barLine.SetVertexCount(2);
            if (GlobelMember.LoadedLevel.Substring(0, 1) == "u" || 
                GlobelMember.LoadedLevel.Substring(0, 1) == "c")
            {
                this.barLine.SetColors(Color.white, Color.white);
                this.barLine.renderer.material.color = Color.white;
            }
            else
            {
                this.barLine.SetColors(Color.black, Color.black);
                this.barLine.renderer.material.color = Color.black;
            }
            this.barLine.renderer.enabled = true;
            break;
        }
        this.CameraFadeEfeectStart();
    }

    private void Update()
    {
        if (!this.isCameraFadeOutOver)
        {
            return;
        }
        if (!base.GetComponent<NewFingerControl>().isAI)
        {
            return;
        }
        // The vertical line runs from 90 to 190 units above the runner, offset 10 in x. At its
        // top, the bar spans x+5 to x+15, so it is 10 units wide and centred on the line.
        this.line.SetPosition(0, base.transform.position + 
            new Vector3(10f, 90f, 0f));
        this.line.SetPosition(1, base.transform.position + 
            new Vector3(10f, 190f, 0f));
        if (this.barLine != null) 
        {
            this.barLine.SetPosition(0, base.transform.position + 
                new Vector3(5f, 190f, 0f));
            this.barLine.SetPosition(1, base.transform.position + 
                new Vector3(15f, 190f, 0f));
        }
    }
    private void CameraFadeEffectOver()
    {
        if (!base.GetComponent<NewFingerControl>().isAI)
        {
            return;
        }
        this.line.renderer.enabled = true;
        if (this.barLine != null)
        {
            this.barLine.renderer.enabled = true;
        }
        this.isCameraFadeOutOver = true;
    }
}
