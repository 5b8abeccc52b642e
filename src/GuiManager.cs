/*
 * Fades groups of GUI panels in and out, and keeps a stack of panel groups to return to later.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuiManager : AlrorioSingleton<GuiManager> {
    /// <summary>
    /// Each entry is one group recorded by PanelsToGoBackToLater; the last entry is the top of the
    /// stack.
    /// </summary>
    public List<List<PanelTween>> LastWindows = new List<List<PanelTween>>();

    public bool CanGoBack {
        get { return LastWindows.Count > 0; }
    }

    /// <summary>
    /// Fades every panel out, then fades in the most recent group and pops it; with an empty stack
    /// nothing changes.
    /// </summary>
    public void GoBack() {
        if (LastWindows.Count <= 0)
            return;

        FadeAllOut();
        foreach (var panel in LastWindows[LastWindows.Count - 1]) {
            Debug.Log("Dequeing to " + panel.name + " with new index " + LastWindows.Count);
            panel.FadePanelIn();
        }
        LastWindows.RemoveAt(LastWindows.Count - 1);
    }

    public void PanelsToGoBackToLater(params PanelTween[] panelTween) {
        // Needs at least one panel, because the log reads the first element.
        Debug.Log("Enqueuing " + panelTween[0].name + " at index " + (LastWindows.Count + 1));
        LastWindows.Add(panelTween.ToList());
    }

    public void FadeManyIn(params PanelTween[] panels) {
        foreach (var alrorioPanel in panels)
        {
            alrorioPanel.FadePanelIn();
        }
    }

    public void FadeManyOut(params PanelTween[] panels) {
        foreach (var alrorioPanel in panels) {
            alrorioPanel.FadePanelOut();
        }
    }

    public void FadeAllOut() {
        // Covers every active PanelTween found in the scene at call time, including panels that
        // are already hidden.
        foreach (var panel in FindObjectsOfType(typeof(PanelTween)).Cast<PanelTween>()) {
            panel.FadePanelOut();
        }
    }
}
