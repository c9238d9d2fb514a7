/*
 * On/off switch whose state is mirrored by the active flag of the toggle object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BToggle : MonoBehaviour
{
    private bool _isOn;
    public bool isOn
    {
        set
        {
            _isOn = value;
            toggle.SetActive(_isOn);
        }
        // Reading also re-applies the stored state to the toggle object.
        get
        {
            toggle.SetActive(_isOn);
            return _isOn;
        }
    }
    
    public GameObject toggle;
}
