using UnityEngine;

/*-- CLASS ------------------------------------------------------------------ */
#region CLASS
public class PTitle : GuiALRORIO<PTitle>
{
}
#endregion
