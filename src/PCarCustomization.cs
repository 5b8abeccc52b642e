/*
 * Lets the player tint the car with red, green and blue sliders, and hands the Continue and Repair
 * actions to GameManager and Player.
 */
using UnityEngine;

public class PCarCustomization : GuiALRORIO<PCarCustomization>
{
    [SerializeField] private UISlider _rSlider;
    [SerializeField] private UISlider _bSlider;
    [SerializeField] private UISlider _gSlider;

    private void Start() {
        // Setup waits for GameManager's AllAssetsLoaded. The starting values are set before the
        // listeners are added, so setting them does not push a colour to the player.
        GameManager.I.AllAssetsLoaded += () => {
        _rSlider.value = 0.9f;
        _gSlider.value = 0.1f;
        _bSlider.value = 0.1f;
        _rSlider.onChange.Add(new EventDelegate(OnChange));
        _bSlider.onChange.Add(new EventDelegate(OnChange));
        _gSlider.onChange.Add(new EventDelegate(OnChange));
        };
    }

    /// <summary>
    /// Slider changes are ignored while Player.I is null.
    /// </summary>
    private void OnChange() {
        if(Player.I != null)
            Player.I.CarColor = new Color(_rSlider.value, _gSlider.value, _bSlider.value);
    }

    private void Continue() {        
        GameManager.I.ShowRoundStartScreen();
    }

    private void Repair() {
        Player.I.Repair();
    }
}
