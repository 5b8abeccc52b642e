/*
 * Base for GUI panel singletons: Awake stores the object's PanelTween, adding one if it is absent,
 * in a static property that is separate for each subclass, then makes the panel fully transparent.
 */
using UnityEngine;

public class GuiALRORIO<T> : AlrorioSingleton<T> where T : GuiALRORIO<T>
{
	public static PanelTween PT { get; private set; }

    protected override void Awake() {
        base.Awake();
        PT = GetComponent<PanelTween>();
        if(PT == null)
        {
            var uiPanel = GetComponent<UIPanel>();
            if(uiPanel == null)
                Debug.LogError(name + " does not have a UIPanel!");
            PT = uiPanel.gameObject.AddComponent<PanelTween>();
        }
        PT.SetAlpha(0);
    }
}
