/*
 * On each enable, shows the technology type buttons and the tree for IUMobileApp.CurrentTechType.
 */
using SharedLib;
using UnityEngine;

public class Tech : MonoBehaviour {
    public TechTypes techTypes;
    public TechTree techTree;

    void OnEnable()
    {
        techTypes.Show();
        techTree.Show(IUMobileApp.CurrentTechType);
    }
}
