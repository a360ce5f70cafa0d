using UnityEngine;

/// <summary>
/// Two-state switch that moves a knob between the on and off anchors.
/// </summary>
public class MNOnOffBtn : MonoBehaviour {

    public Transform t_btn;
    public Transform t_onPos;
    public Transform t_offPos;
    float cooldownMax = 0.3f;
    float cooldown = 0;
    bool cooldownStatu = false;
    public bool _isOn = false;

	// Use this for initialization
	void Start () {
        ChangeValue();
	}
	
	// Update is called once per frame
	void Update () {
        if (cooldownStatu)
        {
            cooldown += Time.deltaTime;
            if (cooldown >= cooldownMax)
            {
                cooldown = 0;
                cooldownStatu = false;
            }
        }
	}

    /// <summary>
    /// Puts the knob where the current state says, then inverts the flag, so _isOn ends up opposite
    /// to the shown position.
    /// </summary>
    public void ChangeValue()
    {        
        if (_isOn) {
            t_btn.localPosition = t_onPos.localPosition;
        }else {
            t_btn.localPosition = t_offPos.localPosition;
        }
        _isOn = !_isOn;
    }

    private void initView() {
        if (_isOn)
        {
            t_btn.localPosition = t_onPos.localPosition;
        }
        else
        {
            t_btn.localPosition = t_offPos.localPosition;
        }
    }

    /// <summary>
    /// Ignored while the 0.3 s cooldown runs, which stops double taps from flipping the switch
    /// twice.
    /// </summary>
    public void ChangeValue(bool v) {
        if (cooldownStatu) return;
        _isOn = v;
        ChangeValue();
        cooldownStatu = true;
    }

    /// <summary>
    /// Shows the state with no cooldown, for setting up from saved values; the flag is then left
    /// opposite to the shown position, as ChangeValue leaves it, so the next tap flips the switch.
    /// </summary>
    public void setValue(bool v) { 
        _isOn = v;
        initView();
        _isOn = !v;
    }
    void btn_click() { 
        ChangeValue();
    }
}
