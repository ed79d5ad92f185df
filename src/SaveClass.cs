using System;
using System.Collections.Generic;

/// <summary>
/// What menu.Save writes to the save file and menu.Load reads back.
/// </summary>
[Serializable]
public class SaveClass
{
    public int best;
    public int money;
    public int sound;

    /// <summary>
    /// Index of the chosen weapon's store button; the first button is a weapon.
    /// </summary>
    public int w = 0;

    /// <summary>
    /// Index of the chosen background's store button; the scene has three weapons before it.
    /// </summary>
    public int f = 3;

    /// <summary>
    /// Indexes of the owned store buttons.
    /// </summary>
    public List<int> store = new List<int>();
}
