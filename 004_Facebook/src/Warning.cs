using System;
using System.Collections.Generic;

/// <summary>
/// The content of a warning for WarningGUI: lines of text and labelled buttons with their actions.
/// </summary>
public class Warning
{
    public List<string> Lines = new List<string>();
    public List<string> ButtonLabels = new List<string>();
    public List<Action> ButtonActions = new List<Action>();

    public void AddLine(string line)
    {
        Lines.Add(line);
    }

    public void AddButton(string label, Action action)
    {
        ButtonLabels.Add(label);
        ButtonActions.Add(action);
    }
}
