/*
 * Shows one technology's detail window, including its resource costs, provided bonus, rating
 * points, level and the progress of the current research, and sends research requests. Show loads
 * the user's records for the technology from the repository, then fills the window. Update then
 * runs every frame. It re-enables buttons, reloads cached records when the ChangeNotifier marks
 * UserResearchedTechnology data as changed, and redraws the progress bar. A static stack of
 * technology ids lets the window open required technologies inside itself and step back through
 * them before returning to the parent window.
 */
using Entities;
using SharedLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TechInfo : MonoBehaviour
{
	
	public TechTree techTree;
	public CardSelector cardSelector;
	public GameObject componentsTable;
	public GameObject componentsContent;
	public GameObject bonus;
	public Image img;
	public Text techTxt, nameTxt, descTxt, bonusTxt;
	public Text headerRequiredTxt, headerWarehouseTxt,  headerActionTxt, researchTimeTxt;
	public Text infoTxt, levelNameTxt, levelValueTxt, ratingNameTxt, ratingValueTxt;
	public Button instantResearchBtn;
	public Text instantResearchBtnImperialsTxt;
	public Button boostResearchBtn;
	public Button researchBtn;
	public Text goBackBtnTxt, timeLeftValueTxt;
	public GameObject progressBar;
	public RectTransform bar;
	
	GameObject parentWin;
	/// <summary>
	/// Static, so every TechInfo instance shares one navigation history. A zero entry marks a step
	/// that was reached by going back, not a real parent id.
	/// </summary>
	static Stack<int> parentTechId = new Stack<int>();
	int techId;
	bool isCallerTechInfo;
	Technology tech;
	Technology reqTech;
	Technology currentResearchingTech;
	UserResearchedTechnology urt;
	UserResearchedTechnology reqUrt;
	UserResearchedTechnology currentUrt;
	List<UserBonus> userUserBonuses;
	LayoutElement barLayoutElement;
	/// <summary>
	/// Each checker is registered for one entity type in Awake and reports IsUpdated when that type
	/// changes. User changes only redraw the info, while research changes also reload the cached
	/// records.
	/// </summary>
	ChangeChecker changeCheckerUser = new ChangeChecker();
	ChangeChecker changeCheckerURT = new ChangeChecker();
	
	void Awake()
	{
		ChangeNotifier.AddListener(changeCheckerUser, typeof(User));
		ChangeNotifier.AddListener(changeCheckerURT, typeof(UserResearchedTechnology));
	}
	
	void OnDestroy()
	{
		ChangeNotifier.RemoveListeners(changeCheckerUser);
		ChangeNotifier.RemoveListeners(changeCheckerURT);
	}
	
	void Update()
	{
        // Buttons keep their last state while a request is in flight. Show must have assigned tech
        // before the first call, because every branch reads it.
        if (!IUMobileApp.IsRequestInProgress)
		{
	    	UserResearchedTechnology urtReq = null;
	    	if (tech.ReqTechnologyId.HasValue) {
				urtReq =  IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.ReqTechnologyId.Value);
	    	}
	    	// -1 stands for "not researched", so the level comparisons below also work for missing
	    	// records.
	    	int techLevel = urt == null ? -1 : urt.Level;
	    	int techReqLevel = urtReq == null ? -1 : urtReq.Level;
			//activate/deactivate Research btn
			Verification verification = new Verification(IUMobileApp.Repo);
			// Research is blocked when resources fall short, when the required technology's level
			// is not strictly above this one's, or when a different technology is already
			// researching. Example: this technology at level 2 with the required one at level 2 is
			// blocked, and with the required one at level 3 it is allowed. With both unresearched,
			// -1 <= -1 blocks it.
			if (!verification.IsEnoughResourcesForTechnology(tech, IUMobileApp.User, urt) || (techReqLevel <= techLevel && tech.ReqTechnologyId.HasValue) || (currentUrt != null && tech.Id != currentUrt.TechnologyId) ) {
				researchBtn.interactable = false;
			} else {
				researchBtn.interactable = true;
			}
			//activate/deactivate instantResearch btn
			if ( IUMobileApp.User.Imperials < Calculator.CalcTechResearchCostImperials(tech, urt) || (urt != null && urt.IsResearching) || (currentUrt != null && tech.Id != currentUrt.TechnologyId)) {
				instantResearchBtn.interactable = false;
			} else {
				if (tech.ReqTechnologyId.HasValue) {
					if (techReqLevel <= techLevel) {
						instantResearchBtn.interactable = false;
					} else {
						instantResearchBtn.interactable = true;
					}
				} else {
					instantResearchBtn.interactable = true;
				}
			}
			//boost or research
			if (urt != null && urt.IsResearching) {
				boostResearchBtn.gameObject.SetActive(true);
				researchBtn.gameObject.SetActive(false);
			} else {
				boostResearchBtn.gameObject.SetActive(false);
				researchBtn.gameObject.SetActive(true);
	    	}

		}
       // Only labels and costs depend on User data, so the cached research records are kept.
       if (changeCheckerUser.IsUpdated) 
		{
			PrintInfo();
       	}
		
	   // Reloads every cached record that research progress can change. Bonuses come first because
	   // InitUI uses them for the research time.
	   if (changeCheckerURT.IsUpdated) 
		{
			userUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseTechsResearchTime).ToList();
			urt = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id);
			currentUrt = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchingTechnology(IUMobileApp.User.Id);
			currentResearchingTech = currentUrt != null ? IUMobileApp.Repo.TechnologyRepo.GetById(currentUrt.TechnologyId) : null;
			InitUI();
			PrintInfo();
       	}
		
		// Runs every frame so the countdown and bar width follow the clock, and it runs after
		// PrintInfo so its bonus and progress-bar visibility wins.
		PrintProgressBar();
		
	}
	
	/// <summary>
	/// Called from outside with _isCallerTechInfo false, it starts a fresh history. Called from
	/// this window, it pushes _parentTechId so Go Back can return to it. The bar's LayoutElement is
	/// fetched here because PrintProgressBar resizes it.
	/// </summary>
	public void Show(GameObject parentWindow, int technologyId, bool _isCallerTechInfo = false, int _parentTechId = 0)
	{
		barLayoutElement = bar.GetComponent<LayoutElement>();
		isCallerTechInfo = _isCallerTechInfo;
		// Only top-level opens record the parent window. Nested opens keep the one saved earlier,
		// which Go Back finally returns to.
		if (!isCallerTechInfo) {
			parentWin = parentWindow;
			parentTechId.Clear();
		} else {
			parentTechId.Push(_parentTechId);
		}
		techId = technologyId;
		urt =  IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, techId);
		currentUrt =  IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchingTechnology(IUMobileApp.User.Id);
		userUserBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.DecreaseTechsResearchTime).ToList();
		tech = IUMobileApp.Repo.TechnologyRepo.GetById(techId);
		if (currentUrt != null) {
			currentResearchingTech = IUMobileApp.Repo.TechnologyRepo.GetById(currentUrt.TechnologyId);
		} else {
			currentResearchingTech = null;
		}
		if (tech.ReqTechnologyId.HasValue) {
			reqTech = IUMobileApp.Repo.TechnologyRepo.GetById(tech.ReqTechnologyId.Value);
			reqUrt =  IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, reqTech.Id);
		} else {
			reqTech = null;
			reqUrt = null;
		}
		// Update is called directly so the button states are right before the window opens,
		// instead of waiting a frame.
		Update();		
		PrintInfo();
		InitUI();
		
		MainCanvas mc = FindObjectOfType<MainCanvas>();
		mc.OpenWindow(gameObject, false);
	}
	
	private void InitUI()
	{
			techTxt.text = UnityUtils.Localize("TechInfo.ModalTechTitle");
	        nameTxt.text = UnityUtils.Localize(tech.Name);
        	// The description's localization key is the technology name with "Description"
        	// appended.
        	string technologyDescName = tech.Name + "Description";
	        descTxt.text = UnityUtils.Localize(technologyDescName );
	        headerRequiredTxt.text = UnityUtils.Localize("Common.HeaderRequired");
	        headerWarehouseTxt.text = UnityUtils.Localize("Common.HeaderWarehouse");
	        headerActionTxt.text = string.Empty;
	        if (urt == null) {
	        	researchTimeTxt.text = Calculator.CalcTechResearchTimeSec(tech, urt, userUserBonuses).ConvertSecToTimeStr();
	        } else {
	        	researchTimeTxt.text = Calculator.CalcTechResearchTimeSec(tech, urt, userUserBonuses).ConvertSecToTimeStr();
	        }
	        infoTxt.text = UnityUtils.Localize("Alliances.Info");
	        levelNameTxt.text = UnityUtils.Localize("Common.Level");
	        ratingNameTxt.text =  UnityUtils.Localize("Common.RatingPts");
	        instantResearchBtn.GetComponentInChildren<Text>().text =UnityUtils.Localize("TechInfo.InstantResearch");
	        researchBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("TechInfo.Research");
	        boostResearchBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("TechInfo.BoostResearch");
	        goBackBtnTxt.GetComponentInChildren<Text>().text = UnityUtils.Localize("Common.GoBack");
	}
	
	private void PrintInfo()
	{
        img.sprite = Resources.Load<Sprite>("TechImages/" + tech.Name);
        // Not-researched technologies pass level -1. Clicking a component row calls OnBuyBtnClick.
        UnityUtils.PrintComponents(componentsContent, urt == null ? -1 : urt.Level,  Calculator.CalcTechResearchReqDarkMatter(tech, urt), Calculator.CalcTechResearchReqSilver(tech, urt), Calculator.CalcTechResearchReqAlloys(tech, urt), Calculator.CalcTechResearchReqElectronics(tech, urt), Calculator.CalcTechResearchReqHelium(tech, urt), reqTech, reqUrt, OnBuyBtnClick, false);
	    // The components table stays visible in every state. The bonus and the instant button hide
	    // only while this technology is researching.
	    if(urt != null && !urt.IsResearching){
	          componentsTable.gameObject.SetActive(true);
	          progressBar.gameObject.SetActive(false);
	          bonus.gameObject.SetActive(true);
	          instantResearchBtn.gameObject.SetActive(true);
	        } else {
	          componentsTable.gameObject.SetActive(true);
	          if (urt != null && urt.IsResearching) {
	            instantResearchBtn.gameObject.SetActive(false);
	            progressBar.gameObject.SetActive(true);
	            bonus.gameObject.SetActive(false);
	          } else {
	            instantResearchBtn.gameObject.SetActive(true);
	            progressBar.gameObject.SetActive(false);
	            bonus.gameObject.SetActive(true);
	          }
	        }
	      
	      instantResearchBtnImperialsTxt.text = UnityUtils.NumToShortStr(Calculator.CalcTechResearchCostImperials(tech, urt));
	      if (tech.ProvidedBonusId.HasValue) {
		      	Bonus tmpBonus = IUMobileApp.Repo.BonusRepo.GetById(tech.ProvidedBonusId.Value);
		      	double bonValue = Calculator.CalcTechBonusValue(tech, tmpBonus, urt);
		      	// Without a record there is no current bonus, so the value that the first level
		      	// would grant is shown instead.
		      	if (urt == null) {
		      		bonValue = Calculator.CalcTechBonusNextLevelValue(tech, tmpBonus, urt);
		      	}
		        // Values below 0.01 count as no bonus.
		        if (bonValue >= 0.01) {
		        	bonusTxt.text = UnityUtils.GetDescription(tmpBonus, bonValue);
		        } else {
		        	bonusTxt.text = UnityUtils.Localize("Common.NoBonusProvided"); 
		        }
	      } else {
	      	bonusTxt.text = UnityUtils.Localize("Common.NoBonusProvided"); 
	      }
	      if (urt == null) {
	        levelValueTxt.text = "-";
	      } else {
	        levelValueTxt.text = UnityUtils.NumToShortStr(urt.Level);
	      }
	      List<UserBonus> userBonuses = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseAddedRatingPts).ToList();
	      ratingValueTxt.text = UnityUtils.NumToShortStr(Calculator.CalcAddedRatingPts(tech, urt, userBonuses));
	}
	
	private void PrintProgressBar()
	{
		// Follows whichever technology the user is researching, which need not be the one shown.
		if (currentUrt != null && currentUrt.IsResearching) {
	  		int timeLeftSec = (int)(currentUrt.ResearchEndDate - SharedTime.Now).TotalSeconds;
	  		// A negative remaining time, which happens once the end date has passed, is shown as
	  		// zero.
	  		timeLeftSec = timeLeftSec<0 ? 0 : timeLeftSec;
	  		timeLeftValueTxt.text = UnityUtils.Localize("TechInfo.Researching") + " " + UnityUtils.Localize(currentResearchingTech.Name) + " - " + timeLeftSec.ConvertSecToTimeStr();
  			double progressPercentage = Calculator.CalcElapsedTimePercentage(currentUrt.ResearchStartDate, currentUrt.ResearchEndDate);
	        int progressWidth = (int)progressBar.GetComponent<RectTransform>().rect.width;
	        // The percentage runs on a 0–100 scale, so it is multiplied by 0.01. Example: a
	        // 300-pixel bar at 50% gives 150. At 100% it gives 300, which the next line caps at
	        // 288 (width minus 12).
	        int maxWidth = (int)((double)progressWidth * progressPercentage * 0.01);
	        maxWidth = maxWidth > progressWidth - 12 ? progressWidth - 12 : maxWidth;
	        barLayoutElement.minWidth = maxWidth;                
            bonus.gameObject.SetActive(false);
            progressBar.gameObject.SetActive(true);
		} else {
			bonus.gameObject.SetActive(true);
	        progressBar.gameObject.SetActive(false);
		}
	}
	
	public void OnResearchBtnClick(){
       	// The trailing false marks a normal research, while the instant request sends true.
       	PhotonClient.Instance.SendRequest<int>(RequestCode.ResearchTechnology, ResearchTechCallback, tech.Id, false);
    }
    
	/// <summary>
	/// Once dispatched, this technology is cached as the current research, so the progress bar and
	/// the button checks pick it up on the next frame.
	/// </summary>
	public void ResearchTechCallback(bool isDispatched, string msg, int researchTimeSec)
	{
       if (isDispatched) {
			currentResearchingTech = IUMobileApp.Repo.TechnologyRepo.GetById(tech.Id);
			currentUrt =  IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id);
       }
    }
    
    	public void OnInstantResearchBtnClick() {
    		MainCanvas mc = FindObjectOfType<MainCanvas>();
    		mc.okNotificationDialog.Show(null, UnityUtils.Localize("Common.DoYouWantToSpendIMP"),
		     delegate {
		        // No callback is passed, so this window sees the result only through its change
		        // checkers.
		        PhotonClient.Instance.SendRequest<int>(RequestCode.ResearchTechnology, null, tech.Id, true);
		    });
    }

    /// <summary>
    /// Pops ids until it finds a non-zero one or the stack runs out. Example: open A from the tree,
    /// which clears the stack, then B from A, which gives [A]. Back pops A and re-shows it, which
    /// pushes 0. A second Back pops that 0, empties the stack and returns to the tree.
    /// </summary>
    public void OnGoBackBtnClick()
    {
		int previousId = 0;
		if (parentTechId.Count > 0) {
			do {
				previousId = parentTechId.Pop();
			} while (previousId == 0 && parentTechId.Count > 0);
		}

		// A zero id means no technology is left in the history.
		if (previousId == 0 && parentWin != null) { // bring back to main tech tree
			MainCanvas mc = FindObjectOfType<MainCanvas>();
			mc.OpenWindow(parentWin, false);
			
		} else { //bring back to techInfo
			Show(parentWin, previousId, true);
		}
    }

    public void OnBoostResearchBtnClick() {
		IUMobileApp.CurrentCardType = CardType.Booster;
		// The caller window is looked up by the GameObject name "TechInfo".
		GameObject cardSelectorWin = GameObject.Find("TechInfo");
		cardSelector.Show(cardSelectorWin, BoosterCallerType.ResearchTech, false, false);
    }
    
    /// <summary>
    /// The five resource components set the matching card type and open the card selector with this
    /// window as its caller. A Technology component opens that technology here, pushing the current
    /// id for Go Back.
    /// </summary>
    public void OnBuyBtnClick(ComponentItem componentItem) {
    		switch (componentItem.componentType) {
          		case ComponentType.DarkMatter:
					IUMobileApp.CurrentCardType = CardType.DarkMatter;
					cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
		            break;
          		case ComponentType.Silver:
					IUMobileApp.CurrentCardType = CardType.Silver;
					cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
					break;
          		case ComponentType.Alloys:
					IUMobileApp.CurrentCardType = CardType.Alloys;
					cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
					break;
          		case ComponentType.Electronics:
					IUMobileApp.CurrentCardType = CardType.Electronics;
					cardSelector.Show(gameObject, BoosterCallerType.None, true, false);				
					break;
          		case ComponentType.Heluim:
					IUMobileApp.CurrentCardType = CardType.Helium;
					cardSelector.Show(gameObject, BoosterCallerType.None, true, false);
					break;
	            case ComponentType.Technology:
					Show(parentWin, componentItem.id, true, techId);
	                break;
	            default:
                	break;
        	}
        	
    }
}
