/*
 * Models a menu flow as a node list: base and branch nodes yield the main menu, and a single node
 * yields its assigned nextPanel.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuFlowTree {
    public List<MenuFlowNode> menuFlowTree = new List<MenuFlowNode>();
}

public class MenuFlowNode {
    public virtual UI_Panels GetNextPanel {
        get { return UI_Panels.MainMenu;}
    } 
}

public class MenuSingleFlowNode : MenuFlowNode {
    public UI_Panels nextPanel;

     public override UI_Panels GetNextPanel {
        get { return nextPanel;}
    }
}

public class MenuBranchFlowNode : MenuFlowNode {

}
