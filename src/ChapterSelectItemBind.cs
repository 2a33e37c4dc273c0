/*
 * Holds the chapter card's UI references for ChapterSelectItem, looked up once by name from the
 * card's ReferenceCollector in Init. Each field is either a named child object or a component on
 * one. Init must run before any field is read, and ChapterSelectItem calls it right after creating
 * this object.
 */
using ETModel;
using UnityEngine;

namespace ETHotfix
{
    public class ChapterSelectItemBind
    {
        public UIButton MapImageButton;
        public UIImage MapImage;
        public UIImage ChooseBox;
        public UIText MapName;
        public GameObject Mask;
        public GameObject LevelContent;
        //Item
        public GameObject SelectLevelItem;
        public Transform LvContent;
        //Two
        public UIText CurStarText;
        public UIText SumStarText;
        public UIText Condition;
        public GameObject Star;
        public GameObject Division;
        //CD
        public GameObject CDLock;
        public UIText Timer;
        public UICDTimerDisplay UICDTimerDisplay;
        
        public UIButton LockButton;
        public UIButton ADButton;
        public UIButton CDButton;
        
        public GameObject ConditionObj;
        public GameObject PassIcon;
        
	    public void Init(ReferenceCollector _rc)
	    {
		    // MapImageButton and MapImage are two components on the same "MapImage" object.
		    this.MapImageButton = _rc.Get<GameObject>("MapImage").GetComponent<UIButton>();
		    this.MapImage = _rc.Get<GameObject>("MapImage").GetComponent<UIImage>();
		    this.ChooseBox = _rc.Get<GameObject>("ChooseBox").GetComponent<UIImage>();
		    this.MapName = _rc.Get<GameObject>("MapName").GetComponent<UIText>();
		    this.Mask = _rc.Get<GameObject>("Mask");
		    this.LevelContent = _rc.Get<GameObject>("LevelContent");
		    this.SelectLevelItem = _rc.Get<GameObject>("SelectLevelItem");
		    this.LvContent = _rc.Get<GameObject>("LvContent").transform;
		    this.CurStarText = _rc.Get<GameObject>("CurStarText").GetComponent<UIText>();
		    this.SumStarText = _rc.Get<GameObject>("SumStarText").GetComponent<UIText>();
		    this.Condition = _rc.Get<GameObject>("Condition").GetComponent<UIText>();
		    this.Star = _rc.Get<GameObject>("Star");
		    this.Division = _rc.Get<GameObject>("Division");
		    
		    this.CDLock = _rc.Get<GameObject>("CDLock");
		    // CDButton and UICDTimerDisplay are both components on CDLock rather than on named
		    // children of their own.
		    this.CDButton = this.CDLock.GetComponent<UIButton>();
		    this.Timer = _rc.Get<GameObject>("Timer").GetComponent<UIText>();
		    this.UICDTimerDisplay = CDLock.GetComponent<UICDTimerDisplay>();

		    this.LockButton = _rc.Get<GameObject>("LockButton").GetComponent<UIButton>();
		    this.ADButton = _rc.Get<GameObject>("ADButton").GetComponent<UIButton>();
		    
		    this.ConditionObj = _rc.Get<GameObject>("ConditionObj");
		    this.PassIcon = _rc.Get<GameObject>("PassIcon");
	    }
       
    }
}
