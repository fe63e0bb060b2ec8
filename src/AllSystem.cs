/*
 * Switches the scene between a "people" mode and a "biaoqian" mode, and saves full-screen PNG
 * captures. A mode switch scales one of B_biao and P_ren to one and the other to zero, then
 * activates one of m_biao and m_ren. ChangeType and ChangeNeiBu only set flags, and Update applies
 * them on the next frame. ChangeType picks the mode by its string, while ChangeNeiBu flips the
 * current mode and also updates OverAll.WorldType. JiePin starts a coroutine that captures the
 * screen and writes the file.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class AllSystem : MonoBehaviour
{
    public GameObject B_biao;
    public GameObject P_ren;
    public GameObject m_biao;
    public GameObject m_ren;

    bool isPeople;
    bool isBiao;
    string m_type;
    /// <summary>
    /// isBiao asks for the mode named in m_type, and isChange asks to flip isPeople.
    /// </summary>
    bool isChange;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(isBiao)
        {
            // Clearing the flag first means each request is applied only once.
            isBiao = false;
            // Any other string changes nothing, and isPeople keeps its value.
            if(m_type=="people")
            {
                OverAll.isPeople = true;
                B_biao.transform.localScale = Vector3.zero;
                P_ren.transform.localScale = Vector3.one;
                m_biao.SetActive(false);
                m_ren.SetActive(true);
                isPeople = true;
            }
            else if(m_type=="biaoqian")
            {
                OverAll.isPeople = false;
                B_biao.transform.localScale = Vector3.one;
                P_ren.transform.localScale = Vector3.zero;
                m_biao.SetActive(true);
                m_ren.SetActive(false);
                isPeople = false;
            }
        }

        if(isChange)
        {
            isChange = false;
            // isPeople starts false, so the first flip goes to people mode.
            if(!isPeople)
            {
                OverAll.isPeople = true;
                B_biao.transform.localScale = Vector3.zero;
                P_ren.transform.localScale = Vector3.one;
                m_biao.SetActive(false);
                m_ren.SetActive(true);
                isPeople = true;
                OverAll.WorldType = "people";
                // Only the switch into people mode calls "PeopleDown" on OverAll.jo, with an empty
                // argument.
                OverAll.jo.Call("PeopleDown", string.Empty);
            }
            else if(isPeople)
            {
                OverAll.isPeople = false;
                B_biao.transform.localScale = Vector3.one;
                P_ren.transform.localScale = Vector3.zero;
                m_biao.SetActive(true);
                m_ren.SetActive(false);
                isPeople = false;
                OverAll.WorldType = "biaoqian";
            }
        }
    }

    /// <summary>
    /// Update applies only the last type given before the next frame.
    /// </summary>
    public void ChangeType(string _type)
    {
        isBiao = true;
        m_type = _type;
    }

    public void ChangeNeiBu()
    {
        isChange = true;
    }

    public void JiePin(string _dizhi)
    {
        StartCoroutine(CaptureByRect(_dizhi));
    }

    private IEnumerator CaptureByRect(string mFileName)
    {
        // Waiting for the end of the frame lets rendering finish before ReadPixels reads the
        // screen.
        yield return new WaitForEndOfFrame();
        Texture2D mTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        mTexture.Apply();
        byte[] bytes = mTexture.EncodeToPNG();
        Destroy(mTexture);
        // File.WriteAllBytes replaces any existing file at that path and throws if the directory
        // does not exist.
        File.WriteAllBytes(mFileName, bytes);
    }

}
