/*
 * Shows how many active packages of pType are outside their pause period right now, and hides
 * NumObject when that count is zero; the count is refreshed on Start and on every OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;
using Entities;

public class PackagesNumScript : MonoBehaviour {
	public GameObject NumObject;
	public Text lbNum;
	public PackageType pType;
	// Use this for initialization
	void Start () {
		Fill ();
	}

	void OnEnable(){
		Fill ();
	}

	void Fill(){
		int NumValue = PackagesWindow.GetActivePackageOfType (pType).Where(x=>{float pausePer=0;return SharedLib.Calculator.IsPackageNowInNotPausePeriod(x,out pausePer);}).Count ();
		lbNum.text = NumValue.ToString();
		NumObject.SetActive (NumValue > 0);
	}
}
