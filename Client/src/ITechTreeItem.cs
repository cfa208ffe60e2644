/*
 * TechTreeNode records one technology's place in the tree for layout, and ITechTreeItem is the
 * contract TechTree uses to fill a tree cell and read its connector points.
 */
using System;
using UnityEngine;

public class TechTreeNode
{
    public int id;
    public int parentId;
    public int nodeLevel;
    public int techLevel;

    public TechTreeNode SetNodeLevel(int i)
    {
        this.nodeLevel = i;
        return this;
    }
}

interface ITechTreeItem
{
    int TechId { get; set; }
    int NodeLevel { get; set; }
    Vector3 TopConnectorPos { get;}
    Vector3 BottomConnectorPos { get;}
    void Init(Sprite sprite, string name, int level, bool isResearching, string researchInProgressStr, Delegate btnAction, params object[] btnActionArgs);
}
