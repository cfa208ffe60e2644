/*
 * Builds the technology tree for the current technology type. OnEnable loads that type's
 * technologies and the user's research records; PrintTechTree walks dependencies from the root
 * into TechTreeNode entries, gives each a row by breadth-first depth, fills one horizontal group
 * per row with cached ITechTreeItem cells, and after an update draws lines from each parent cell
 * to its children. Research changes and ShowCategory rebuild through OnEnable directly; Show does
 * so by activating the object.
 */
using UnityEngine;
using System.Collections;
using Entities;
using SharedLib;
using System.Collections.Generic;
using System;
using System.Linq;

public class TechTree : MonoBehaviour {
    public List<GameObject> techItemsHorizontalGroups;
    public GameObject connectionsFrame;
    public GameObject techTreeItemPrefab;
    private ItemsCacheObj[] treeItemsCache;
    private ItemsCache<RectTransform> linesCache;
    /// <summary>
    /// Technologies of the current type only; PrintTechTree needs it non-empty to find a root.
    /// </summary>
    private List<Technology> techs;
    /// <summary>
    /// userResTechs holds the user's records for the current type; urs holds all of the user's
    /// records and is passed to the per-technology lookups.
    /// </summary>
    private List<UserResearchedTechnology> userResTechs;
    private IEnumerable<UserResearchedTechnology> urs;
    private List<TechTreeNode> techTreeNodes = new List<TechTreeNode>();
    /// <summary>
    /// Cells created in the current print; cleared in OnEnable, it prevents duplicate cells and
    /// lets the connection pass find both ends of each line.
    /// </summary>
    private List<ITechTreeItem> techTreeItems = new List<ITechTreeItem>();
    ChangeChecker changeCheckerURT = new ChangeChecker();

    void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerURT, typeof(UserResearchedTechnology));
        linesCache = new ItemsCache<RectTransform>(null, connectionsFrame);
        treeItemsCache = new ItemsCacheObj[techItemsHorizontalGroups.Count];
        for (int i = 0; i < techItemsHorizontalGroups.Count; i++)
        {
            treeItemsCache[i] = new ItemsCacheObj(techTreeItemPrefab, techItemsHorizontalGroups[i]);
        }
    }

    void OnEnable()
    {
        techs = IUMobileApp.Repo.TechnologyRepo.GetByType(IUMobileApp.CurrentTechType).ToList();
        PrepareTechTree();
        // With no technologies of this type nothing is redrawn, so the rows from the last print
        // stay as they were.
        if (techs.Count > 0)
        {
            userResTechs = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(IUMobileApp.User.Id, IUMobileApp.CurrentTechType).ToList();
            techTreeItems.Clear();
            PrintTechTree();
        }
    }

    void Update()
    {
        if (changeCheckerURT.IsUpdated)
        {
            // A research change triggers a full rebuild as if the object had just been enabled.
            OnEnable();
        }
    }
    
    public void Show(TechnologyType techType)
    {
        IUMobileApp.CurrentTechType = techType;
        // Activating runs OnEnable only if the object was inactive; ShowCategory calls it directly
        // so an already visible tree rebuilds too.
        this.gameObject.SetActive(true);
    }

    public void ShowCategory(TechnologyType techType)
    {
        IUMobileApp.CurrentTechType = techType;
        OnEnable();
    }

    private void PrintTechTree()
    {
        urs = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(IUMobileApp.User.Id);
        // The root is the technology with no ReqTechnologyId; the tree starts from it with
        // parentId 0 and node level 0.
        Technology rootTech = techs.Find(x => x.ReqTechnologyId == null);
        UserResearchedTechnology rootUserResTech = userResTechs.Find(x => x.TechnologyId == rootTech.Id);
        // -1 marks a technology the user has not researched; TechTreeItem shows it as a dash.
        int rootUserResTechLevel = -1;
        if (rootUserResTech != null)
        {
            rootUserResTechLevel = Calculator.GetTechTrueLevel(rootUserResTech);
        }
        techTreeNodes = new List<TechTreeNode>()
        {
            new TechTreeNode()
            {
                id = rootTech.Id,
                parentId = 0,
                nodeLevel = 0,
                techLevel = rootUserResTechLevel
            }
        };
        // Adds every dependent technology depth-first; their nodeLevel stays 0 until the
        // breadth-first pass below.
        FillTechTreeNodesList(rootTech);
        // Breadth-first pass with result used as a queue, each child getting its parent's level
        // plus one: root A is 0, B requiring A becomes 1, C requiring B becomes 2.
        List<TechTreeNode> result = techTreeNodes.Where(x => x.parentId == 0).Select(x => x.SetNodeLevel(0)).ToList();
        while (result.Any())
        {
            TechTreeNode v = result[0];
            result.AddRange(techTreeNodes.Where(p => p.parentId == v.id).Select(s => s.SetNodeLevel(v.nodeLevel + 1)));
            result.RemoveAt(0);
        }
        int maxNodeLevel = techTreeNodes.Max(x => x.nodeLevel);
        // fill horizontal layouts with tech items.
        for (int nodeLevel = 0; nodeLevel < techItemsHorizontalGroups.Count; nodeLevel++)
        {
            // Row index equals node level; rows deeper than the tree are hidden, and levels beyond
            // the number of groups are not drawn.
            if (nodeLevel > maxNodeLevel)
            {
                if (techItemsHorizontalGroups[nodeLevel].gameObject.activeSelf)
                {
                    techItemsHorizontalGroups[nodeLevel].gameObject.SetActive(false);
                }
            }
            else
            {
                if (!techItemsHorizontalGroups[nodeLevel].gameObject.activeSelf)
                {
                    techItemsHorizontalGroups[nodeLevel].gameObject.SetActive(true);
                }
                treeItemsCache[nodeLevel].StartChanging();

                foreach (var techTreeNode in techTreeNodes.FindAll(x => x.nodeLevel == nodeLevel))
                {
                    // Skips a technology already placed at this level within the current print.
                    if (!techTreeItems.Exists(x => x.NodeLevel == techTreeNode.nodeLevel && x.TechId == techTreeNode.id))
                    {
                        Technology tech = IUMobileApp.Repo.TechnologyRepo.GetById(techTreeNode.id);
                        // This now holds the research record of the technology being placed,
                        // looked up in urs.
                        rootUserResTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id, urs);
                        GameObject techItem = treeItemsCache[nodeLevel].CreateOrGetItem();
                        techItem.name = tech.Name;
                        ITechTreeItem techTreeItem = (ITechTreeItem)techItem.GetComponent(typeof(ITechTreeItem));
                        techTreeItem.TechId = techTreeNode.id;
                        techTreeItem.NodeLevel = techTreeNode.nodeLevel;
                        Sprite sprite = Resources.Load<Sprite>("TechImages/" + tech.Name);
                        int level = rootUserResTech == null ? -1 : Calculator.GetTechTrueLevel(rootUserResTech);
                        // The Tech object and the technology become the arguments ShowTechInfo
                        // receives when the cell is clicked.
                        var canvasGO = GameObject.Find("Tech");
                        bool isResearching = rootUserResTech != null && rootUserResTech.IsResearching ? true : false;
                        techTreeItem.Init(sprite, UnityUtils.Localize(tech.Name), level, isResearching, UnityUtils.Localize("TechInfo.ResearchInProgress"), (Action<GameObject, Technology>)ShowTechInfo, canvasGO, tech);
                        techTreeItems.Add(techTreeItem);
                    }
                }
                treeItemsCache[nodeLevel].EndChanging();
            }
        }

        // Connection lines read connector positions from the cells, so they are drawn after the
        // next update rather than right after the cells are placed.
        this.DoAfterUpdate(PrintTechTreeNodeConnections);
    }

    private void ShowTechInfo(GameObject parent, Technology tech)
    {
        FindObjectOfType<MainCanvas>().objectInfo.Show(parent, tech, null, false);
    }

    private void PrepareTechTree()
    {
    }

    private void FillTechTreeNodesList(Technology rootTech)
    {
        // Recursion follows the dependency chain; each child's parentId is the technology it
        // depends on.
        List<Technology> childs = IUMobileApp.Repo.TechnologyRepo.GetDependentTechnologies(rootTech.Id).ToList();
        foreach (var tech in childs)
        {
            UserResearchedTechnology userResTech = userResTechs.Find(x => x.TechnologyId == tech.Id);
            int techLevel = userResTech == null ? -1 : Calculator.GetTechTrueLevel(userResTech);
            techTreeNodes.Add(new TechTreeNode() { id = tech.Id, parentId = rootTech.Id, techLevel = techLevel });
            FillTechTreeNodesList(tech);
        }
    }

    private void PrintTechTreeNodeConnections()
    {
        linesCache.StartChanging();
        // A lone root has no connections; the line cache is still opened and closed.
        if (techTreeNodes.Count > 1)
        {
            int maxLevel = techTreeNodes.Max(x => x.nodeLevel);
            for (int i = 1; i <= maxLevel; i++)
            {
                foreach (var techTreeNode in techTreeNodes.FindAll(x => x.nodeLevel == i))
                {
                    // Create connection between children and parent tech.
                    ITechTreeItem itemTop = techTreeItems.Find(x => x.TechId == techTreeNode.parentId && x.NodeLevel == techTreeNode.nodeLevel - 1);
                    ITechTreeItem itemBottom = techTreeItems.Find(x => x.TechId == techTreeNode.id && x.NodeLevel == techTreeNode.nodeLevel);
                    UserResearchedTechnology urtTop = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, itemTop.TechId, urs);
                    UserResearchedTechnology urtBottom = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, itemBottom.TechId, urs);
                    // Here an unresearched technology counts as level 0, not -1.
                    int lvlTop = urtTop == null ? 0 : Calculator.GetTechTrueLevel(urtTop);
                    int lvlBottom = urtBottom == null ? 0 : Calculator.GetTechTrueLevel(urtBottom);
                    var line = linesCache.CreateOrGetItem(() => { return UnityUtils.DrawUILine(connectionsFrame, itemTop.BottomConnectorPos, itemBottom.TopConnectorPos, 2f, UnityConstants.GreenIconColor); }, true);
                    UnityUtils.SetLinePos(line, itemTop.BottomConnectorPos, itemBottom.TopConnectorPos);
                    // Green when the parent is researched to a higher level than the child: parent
                    // 3 over child 2 is green; parent 2 over child 2, or an unresearched parent,
                    // is red.
                    if (urtTop != null && lvlTop > lvlBottom)
                    {
                        UnityUtils.SetLineColor(line, UnityConstants.GreenIconColor);
                    }
                    else
                    {
                        UnityUtils.SetLineColor(line, UnityConstants.RedIconColor);
                    }
                }
            }
        }
        linesCache.EndChanging();
    }
}
