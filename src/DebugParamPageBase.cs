/*
 * Shared base for the debug parameter pages. Awake loads two UI prefabs, and subclasses then stack
 * title texts and value rows downward, each row registered in contentDict under its PlayerPrefs
 * key. LoadParamsFromSaveData copies saved values onto the live objects, SetParamsFromContents
 * copies row values onto them and into PlayerPrefs, and CreateAllLog reports them. The Rigidbody
 * and PhysicMaterial helpers handle the common case of a prefab's Rigidbody plus a PhysicMaterial
 * asset, building keys from a per-page prefix and the constants below.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public abstract class DebugParamPageBase : StatableMonoBehaviour
{
    /// <summary>
    /// These are suffixes only; each is appended to a page's prefix, so "Pin" + "RB.Mass" gives
    /// "PinRB.Mass".
    /// </summary>
    protected const string KeyRBMass = "RB.Mass";
    protected const string KeyRBDrag = "RB.Drag";
    protected const string KeyRBAngularDrag = "RB.AngularDrag";
    protected const string KeyPMDynamicFriction = "PM.DynamicFriction";
    protected const string KeyPMStaticFriction = "PM.StaticFriction";
    protected const string KeyPMBounciness = "PM.Bounciness";
    protected const string KeyPMFrictionCombine = "PM.FrictionCombine";
    protected const string KeyPMBounceCombine = "PM.BounceCombine";

	/// <summary>
	/// Maps each PlayerPrefs key to its row. CreateContent uses Add, so creating the same key twice
	/// on one page throws.
	/// </summary>
	protected Dictionary<string, DebugParamContent> contentDict = new Dictionary<string, DebugParamContent>();
    private List<DebugParamContent> contents = new List<DebugParamContent>();
    /// <summary>
    /// Shared display delegates: dpcdPM shows a combine-mode row as its enum name, and dpcdBool
    /// shows a 0/1 row as false/true.
    /// </summary>
    protected DPCDPhysicMaterial dpcdPM = new DPCDPhysicMaterial();
    protected DPCDBool dpcdBool = new DPCDBool();
    
    private const float LineHeight = 50f;
    public Rigidbody rb;
    public PhysicMaterial pm;
    private GameObject textPrefab;
    private GameObject contentPrefab;
    /// <summary>
    /// Starts at 0 and is lowered by LineHeight before each element is placed. The first element
    /// sits at y = -50, the second at -100, and so on.
    /// </summary>
    private float nextLineY;

    abstract public void SetParamsFromContents();
    abstract public void LoadParamsFromSaveData();
    abstract public string CreateAllLog();

    public void Show()
    {
        // Pages overlap under one parent, and moving this one to the end of the sibling order
        // draws it above the others.
        transform.SetAsLastSibling();
    }

    protected virtual void Awake()
    {
        // CreateText and CreateContent instantiate these prefabs, so subclasses call base.Awake
        // before building anything.
        textPrefab = Resources.Load("Debug/DebugTextOnly") as GameObject;
        contentPrefab = Resources.Load("Debug/DebugParamContent") as GameObject;
    }

    private void NextLine()
    {
        nextLineY -= LineHeight;
    }

    protected void CreateText(string title)
    {
        NextLine();
        GameObject text = Object.Instantiate(textPrefab);
        text.transform.SetParent(transform, false);
        Vector3 pos = text.transform.localPosition;
        pos.y = nextLineY;
        text.transform.localPosition = pos;
        Text textComp = text.GetComponent<Text>();
        textComp.text = title;
    }

    protected void CreateContent(string key, string title, float startValue, float min, float max, int digit, float unit, DebugParamContent.Delegate dg = null)
    {
        NextLine();
        GameObject content = Object.Instantiate(contentPrefab);
        var dpc = content.GetComponent<DebugParamContent>();
        contents.Add(dpc);
        dpc.transform.SetParent(transform, false);
        // Only the y of the instantiated row changes; x and z keep the prefab's layout under this
        // page.
        Vector3 pos = dpc.transform.localPosition;
        pos.y = nextLineY;
        dpc.transform.localPosition = pos;
        // The optional delegate is passed through to the row; rows created without one get null.
        dpc.ManualInit(title, startValue, min, max, digit, unit, dg);
        contentDict.Add(key, dpc);
    }

    protected void LoadAndCreateRBandPM(string uniquePrefixKey, string prefabPath, string pmPath)
    {
        LoadPrefabAndPhysicMaterial(prefabPath, pmPath);
        CreateRBandPMContent(uniquePrefixKey);
    }

    protected void LoadPrefabAndPhysicMaterial(string prefabPath, string pmPath)
    {
        // An empty path skips loading and leaves the field as it was. On a freshly built page that
        // means null, and CreateRBandPMContent then shows "なし" instead of rows.
        if (prefabPath != string.Empty)
        {
            GameObject obj = Resources.Load(prefabPath) as GameObject;
            rb = obj.GetComponent<Rigidbody>();
        }
        if (pmPath != string.Empty)
        {
            pm = Resources.Load(pmPath) as PhysicMaterial;
        }
        // Calls the subclass loader before CreateRBandPMContent reads rb and pm, so the rows start
        // from saved values rather than asset defaults.
        LoadParamsFromSaveData();
    }

    protected void CreateRBandPMContent(string uniquePrefixKey)
    {
        CreateText("Rigidbody (max 999)");
        // Rows exist only for a non-null rb or pm. SaveRBandPM looks up these keys whenever the
        // object it is given is non-null, so those rows must have been created.
        if (rb == null)
        {
            CreateText("なし");
        }
        else
        {
            CreateContent(uniquePrefixKey + KeyRBMass, "Mass:", rb.mass, 1f, 999f, 1, 0.1f);
            CreateContent(uniquePrefixKey + KeyRBDrag, "Drag:", rb.drag, 0f, 999f, 1, 0.1f);
            CreateContent(uniquePrefixKey + KeyRBAngularDrag, "AngularDrag:", rb.angularDrag, 0f, 999f, 1, 0.1f);
        }

        CreateText("PhysicMaterial (max 1.0)");
        if (pm == null)
        {
            CreateText("なし");
        }
        else
        {
            CreateContent(uniquePrefixKey + KeyPMDynamicFriction, "DynamicFriction:", pm.dynamicFriction, 0f, 1f, 2, 0.01f);
            CreateContent(uniquePrefixKey + KeyPMStaticFriction, "StaticFriction:", pm.staticFriction, 0f, 1f, 2, 0.01f);
            CreateContent(uniquePrefixKey + KeyPMBounciness, "Bounciness:", pm.bounciness, 0f, 1f, 2, 0.01f);
            // Combine modes are edited as integers from 0 to 3 and are cast back to
            // PhysicMaterialCombine on save and load.
            CreateContent(uniquePrefixKey + KeyPMFrictionCombine, "FrictionCombine:", (int)pm.frictionCombine, 0f, 3f, 1, 1f, dpcdPM);
            CreateContent(uniquePrefixKey + KeyPMBounceCombine, "BounceCombine:", (int)pm.bounceCombine, 0f, 3f, 1, 1f, dpcdPM);
        }
    }

    protected bool LoadOneParamFloat(string fromKey, ref float toParam)
    {
        // -1 is returned for a missing key. Any negative result counts as not saved: toParam is
        // left untouched and the method returns false.
        float val = PlayerPrefs.GetFloat(fromKey, -1f);
        if (val >= 0f){
            toParam = val;
            return true;
        }
        return false;
    }

    protected bool LoadOneParamBool(string fromKey, ref bool toParam)
    {
        float fVal = 0f;
        if (LoadOneParamFloat(fromKey, ref fVal)){
            bool val = false;
            // Any positive stored value reads as true; 0 reads as false.
            if (fVal > 0f) val = true;
            toParam = val;
            return true;
        }
        return false;
    }

    protected void SetOneParamBool(string contentKey, ref bool toParam)
    {
        // The dictionary indexer throws if no row was created under contentKey.
        float fVal = contentDict[contentKey].Value;
        bool val = false;
        if (fVal > 0f) val = true;
        toParam = val;
    }

    /// <summary>
    /// Works on the objects passed in, which shadow the fields, so one set of rows can drive more
    /// than one Rigidbody. Values are first applied to the objects and then written to PlayerPrefs;
    /// flushing to disk is left to the caller.
    /// </summary>
    protected void SaveRBandPM(string uniquePrefixKey, ref Rigidbody rb, ref PhysicMaterial pm)
    {
        if (rb != null)
        {
            rb.mass = contentDict[uniquePrefixKey + KeyRBMass].Value;
            rb.drag = contentDict[uniquePrefixKey + KeyRBDrag].Value;
            rb.angularDrag = contentDict[uniquePrefixKey + KeyRBAngularDrag].Value;
        }
        if (pm != null)
        {
            pm.dynamicFriction = contentDict[uniquePrefixKey + KeyPMDynamicFriction].Value;
            pm.staticFriction = contentDict[uniquePrefixKey + KeyPMStaticFriction].Value;
            pm.bounciness = contentDict[uniquePrefixKey + KeyPMBounciness].Value;
            // The float is truncated to int before the enum cast, so a row value of 2 maps to the
            // member whose value is 2.
            pm.frictionCombine = (PhysicMaterialCombine)(int)contentDict[uniquePrefixKey + KeyPMFrictionCombine].Value;
            pm.bounceCombine = (PhysicMaterialCombine)(int)contentDict[uniquePrefixKey + KeyPMBounceCombine].Value;
        }

        // PlayerPrefsに保存
        if (rb != null)
        {
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyRBMass, contentDict[uniquePrefixKey + KeyRBMass].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyRBDrag, contentDict[uniquePrefixKey + KeyRBDrag].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyRBAngularDrag, contentDict[uniquePrefixKey + KeyRBAngularDrag].Value);
        }

        if (pm != null)
        {
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMDynamicFriction, contentDict[uniquePrefixKey + KeyPMDynamicFriction].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMStaticFriction, contentDict[uniquePrefixKey + KeyPMStaticFriction].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMBounciness, contentDict[uniquePrefixKey + KeyPMBounciness].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMFrictionCombine, contentDict[uniquePrefixKey + KeyPMFrictionCombine].Value);
            PlayerPrefs.SetFloat(uniquePrefixKey + KeyPMBounceCombine, contentDict[uniquePrefixKey + KeyPMBounceCombine].Value);
        }
    }

    protected void LoadRBandPM(string uniquePrefixKey, ref Rigidbody rb, ref PhysicMaterial pm)
	{
		// Each saved value is applied on its own; a missing or negative one leaves that property
		// at its current value.
		if (rb != null)
		{
            float mass = PlayerPrefs.GetFloat(uniquePrefixKey + KeyRBMass, -1f);
            if (mass >= 0f) rb.mass = mass;
            float drag = PlayerPrefs.GetFloat(uniquePrefixKey + KeyRBDrag, -1f);
            if (drag >= 0f) rb.drag = drag;
            float angDrag = PlayerPrefs.GetFloat(uniquePrefixKey + KeyRBAngularDrag, -1f);
            if (angDrag >= 0f) rb.angularDrag = angDrag;
		}

        if (pm != null)
        {
            float dynFric = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMDynamicFriction, -1f);
            if (dynFric >= 0f) { pm.dynamicFriction = dynFric; }
            float statFric = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMStaticFriction, -1f);
            if (statFric >= 0f) { pm.staticFriction = statFric; }
            float bounciness = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMBounciness, -1f);
            if (bounciness >= 0f) { pm.bounciness = bounciness; }
            float frictionCombine = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMFrictionCombine, -1f);
            if (frictionCombine >= 0f) { pm.frictionCombine = (PhysicMaterialCombine)(int)frictionCombine; }
            float bounceCombine = PlayerPrefs.GetFloat(uniquePrefixKey + KeyPMBounceCombine, -1f);
            if (bounceCombine >= 0f) { pm.bounceCombine = (PhysicMaterialCombine)(int)bounceCombine; }
        }
    }

    protected string CreateOneLog(string contentKey)
    {
        // Reads the row, so it reports the value on screen, which may differ from the live object
        // until the next save.
        float val = contentDict[contentKey].Value;
        return contentKey + " : " + val.ToString() + "\n";
    }

    /// <summary>
    /// Unlike CreateOneLog, these read the live rb and pm, so they show the last applied or loaded
    /// values, not unsaved edits in the rows.
    /// </summary>
    protected string CreateRBandPMLog()
    {
        return CreateRigidbodyLog() + CreatePhysicMaterialLog();
    }

    protected string CreateRigidbodyLog()
    {
        string log = string.Empty;
        if(rb == null)
        {
            log = "No Rigidbody\n";
        }
        else
        {
            log += "RB.Mass : " + rb.mass + "\n";
            log += "RB.Drag : " + rb.drag + "\n";
            log += "RB.AngularDrag : " + rb.angularDrag + "\n";
        }
        return log;
    }

    protected string CreatePhysicMaterialLog()
    {
        string log = string.Empty;
        if(pm == null)
        {
            log = "No PhysicMaterial\n";
        }
        else
        {
            log += "PM.DynamicFriction : " + pm.dynamicFriction + "\n";
            log += "PM.StaticFriction : " + pm.staticFriction + "\n";
            log += "PM.Bounciness : " + pm.bounciness + "\n";
            log += "PM.FrictionCombine : " + pm.frictionCombine + "\n";
            log += "PM.BounceCombine : " + pm.bounceCombine + "\n";
        }
        return log;
    }

    public class DPCDPhysicMaterial : DebugParamContent.Delegate
    {
        override public string GetEnumText(float val)
        {
            string ret = string.Empty;
            // A value whose integer part matches no listed member yields an empty string.
            var pmc = (PhysicMaterialCombine)(int)val;
            switch (pmc)
            {
                case PhysicMaterialCombine.Average:
                    ret = "Average";
                    break;
                case PhysicMaterialCombine.Minimum:
                    ret = "Minimum";
                    break;
                case PhysicMaterialCombine.Maximum:
                    ret = "Maximum";
                    break;
                case PhysicMaterialCombine.Multiply:
                    ret = "Multiply";
                    break;
                default:
                    break;
            }
            return ret;
        }
    }

    public class DPCDBool : DebugParamContent.Delegate
    {
        override public string GetEnumText(float val)
        {
            string ret = "false";
            // Uses the same threshold as LoadOneParamBool and SetOneParamBool: above zero is true.
            if (val > 0f) ret = "true";
            return ret;
        }
    }
}
