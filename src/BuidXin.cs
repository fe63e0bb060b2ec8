/*
 * Places markers around this object's origin from a JSON list fetched by URL, places one more
 * marker (o_people) from a single-item JSON, and filters, hides and restores them on request. The
 * public methods only store a URL or raise a flag. Update turns those flags into coroutines, so
 * each call takes effect on the next frame, and two calls before then collapse into one in which
 * the last value wins. A list load sets up existing children of this object by index in BuidX,
 * delayed 0.1 s per index, and collects them in m_g, which the filter walks. Completion is counted
 * through AddRead against ReadCount, which reopens reloading and OverAll.CanChangeType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
public class BuidXin : MonoBehaviour
{
    /// <summary>
    /// Markers placed by BuidX during the current load, in the order their coroutines finish. The
    /// list is cleared on each reset, and it is the only set the filter in Update acts on.
    /// </summary>
    List<GameObject> m_g = new List<GameObject>();
    private string m_url;
    /// <summary>
    /// Set by BiaoQianShuaiXuan and consumed by Update only while OverAll.AllRun is true, so each
    /// request runs the filter once.
    /// </summary>
    bool isShaiXuan = false;
    /// <summary>
    /// Turned toward o_people each frame while OverAll.LookPeople is false. It is shown by scaling
    /// to one in the change path and hidden by scaling to zero.
    /// </summary>
    public GameObject JianTou;
    //People.
    public GameObject o_people;

    //huanyuan
    public GameObject m_huanyuan;    

    /// <summary>
    /// Starts true so the first RestUrl can load at once.
    /// </summary>
    private bool isCanRest = true;
    //read text bool
    private int ReadCount;
    /// <summary>
    /// Counts AddRead calls since the last reset and is compared with ReadCount, the tag count of
    /// the latest list. Both go to zero when a reset starts.
    /// </summary>
    private int ReadJD;
    /// <summary>
    /// Holds the image key chosen per tag in DuQutext. Each value is passed into the BuidX
    /// arguments when that coroutine starts, so overwriting it for the next tag does not change
    /// earlier markers.
    /// </summary>
    private string type_key;
    public void StopGame()
    {
        // A time scale of zero freezes scaled time, which also stalls the WaitForSeconds delays in
        // BuidX until PlayGame.
        Time.timeScale = 0;
    }
    public void PlayGame()
    {
        Time.timeScale = 1;
    }
    public void AllStop()
    {
        // Clearing OverAll.AllRun pauses both the filter and the reset in Update. Their flags stay
        // set, and they run once AllRun is true again.
        OverAll.AllRun = false;
    }
    public void AllRun()
    {
        OverAll.AllRun = true;
    }
    public void AddRead()
    {
        ReadJD++;
        // Only an exact match triggers. With ReadCount 5, the fifth call since the reset reopens
        // reloading and a sixth does nothing. While ReadCount is still 0 before a list arrives,
        // calls never match.
        if (ReadJD == ReadCount)
        {
            OverAll.isAllOver = true;
            isCanRest = true;
            OverAll.CanChangeType = true;
        }
    }
    public void SetQuad()
    {
        // Reloads the last list URL through the same flag path as RestUrl, so it waits for any
        // load in flight.
        RestUrl(m_url);
    }
    void Start()
    {
       
    }
    string m_shuaixuan = string.Empty;
    /// <summary>
    /// Stores a filter key. Its first character picks the GetWMzhi rule ('0', '1', or '2' for
    /// none), and its rest picks the type ('default' for none, or 'music', 'video', 'picture').
    /// Update applies it on a later frame.
    /// </summary>
    public void BiaoQianShuaiXuan(string _str)
    {
        m_shuaixuan = _str;
        isShaiXuan = true;
    }
    /// <summary>
    /// Loads the single item at m_js and hands its fields to SetX. o_people stays at zero scale
    /// until SetX gives it a band scale, and stays hidden if the distance falls in no band.
    /// </summary>
    IEnumerator JsDuQu() // read js
    {
        //scale to 0.
        o_people.transform.localScale = Vector3.zero;
        WWW www = new WWW(m_js);
        yield return www;
        if (www.isDone)
        {
            JsonData quadInfo = JsonMapper.ToObject(www.text);
            //Quad-info data.
            string imageKey;
            // For music, a non-empty qiniu_key selects qiniu_album_pic instead; every other case
            // uses qiniu_key as it is. DuQutext picks the key for each tag by the same rule.
            if (quadInfo["data"]["type"].ToString() == "music")
            {
                if (quadInfo["data"]["qiniu_key"].ToString() != string.Empty)
                {
                    imageKey = quadInfo["data"]["qiniu_album_pic"].ToString();
                }
                else
                {
                    imageKey = quadInfo["data"]["qiniu_key"].ToString();
                }
            }
            else
            {
                imageKey = quadInfo["data"]["qiniu_key"].ToString();
            }

            // distance is passed twice: once for placement and once, unchanged, as the label text,
            // so the clamping inside SetX leaves the label as received.
            StartCoroutine(SetX(quadInfo["data"]["azimuth"].ToString(), quadInfo["data"]["distance"].ToString(), quadInfo["data"]["user_id"].ToString(), imageKey, quadInfo["data"]["content"].ToString(), quadInfo["data"]["type"].ToString(), quadInfo["data"]["distance"].ToString(), quadInfo["data"]["user_img"].ToString(), quadInfo["data"]["sex"].ToString(), quadInfo["data"]["mood_id"].ToString(), quadInfo["data"]["street_address"].ToString()));
        }

        yield return null;
    }

    /// <summary>
    /// Makes the loading screen close once per load, on the first frame ReadJD is above zero.
    /// RestUrl clears it again.
    /// </summary>
    bool isChuShi = false;
    /// <summary>
    /// Pending reset requested by RestUrl and consumed in Update.
    /// </summary>
    bool isRest = false;
    public GameObject m_lizi;
    /// <summary>
    /// Each frame turns pending flags into work in a fixed order: danmu load, loading-screen close,
    /// change view, arrow tracking, restore view, and then filter and reset, which run only while
    /// OverAll.AllRun holds. If both view flags are set in one frame, the change runs first and the
    /// restore undoes it at once.
    /// </summary>
    void Update()
    {
        //GameObject.
        if (isDMJiaZai)
        {
            StartCoroutine(DMDuQu());
            isDMJiaZai = false;
        }
        // Closes the loading screen as soon as the first marker reports through AddRead, not when
        // all of them have.
        if (ReadJD > 0 && !isChuShi)
        {
            isChuShi = true;
            OverAll.jo.Call("surround_close_loading", string.Empty);
        }

        // Switches to the single-item view. The arrow appears, this object is scaled to zero
        // (PeopleAll too when OverAll.isPeople), c_1 to c_4 are deactivated, m_huanyuan is shown,
        // and the item is fetched.
        if (isBiaoQianChange)
        {
        
            JianTou.transform.localScale = Vector3.one;
            if (OverAll.isPeople)
            {
                PeopleAll.transform.localScale = Vector3.zero;
            }
            transform.localScale = Vector3.zero;

            c_1.SetActive(false);
            c_2.SetActive(false);
            c_3.SetActive(false);
            c_4.SetActive(false);

            //up date.

            m_huanyuan.SetActive(true);


            StartCoroutine(JsDuQu());
            isBiaoQianChange = false;
        }

        // While LookPeople is false, the arrow is turned toward o_people every frame, so it
        // follows the marker after SetX moves it.
        if (!OverAll.LookPeople)
        {
            JianTou.transform.LookAt(o_people.transform);
        }
        
        // Restores the list view. Only one of PeopleAll and this object is scaled back, chosen by
        // OverAll.isPeople, so with isPeople true this object stays at zero scale.
        if (isBiaoQianHuanYuan)
        {
    
            if (OverAll.isPeople)
            {
                PeopleAll.transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale = Vector3.one; 
            }

            JianTou.transform.localScale = Vector3.zero;

            c_1.SetActive(true);
            c_2.SetActive(true);
            c_3.SetActive(true);
            c_4.SetActive(true);

            m_huanyuan.SetActive(false);
            //onlu close this one;
            o_people.transform.localScale = Vector3.zero;

            

            isBiaoQianHuanYuan = false;


            // BiaoQianFanHui is sent unless OverAll.isOneButtonPrassd was set. The flag is cleared
            // either way, so it suppresses only one restore.
            if (!OverAll.isOneButtonPrassd)
            {
                OverAll.jo.Call("BiaoQianFanHui", string.Empty);
            }
            OverAll.isOneButtonPrassd = false;
            
        }

        if (OverAll.AllRun)
        {
            if (isShaiXuan)
            {
                isShaiXuan = false;
                // '2default' shows all markers. A leading '0' hides markers whose GetWMzhi is 1,
                // and a leading '1' hides those whose GetWMzhi is 0. A type suffix hides the other
                // two of music, video and picture, so a marker of any other type stays shown. For
                // example, '1video' leaves only non-picture, non-music markers whose GetWMzhi is
                // not 0. An unknown key matches no case and changes nothing.
                switch (m_shuaixuan)
                {
                    case "2default":
                        {
                            // Only markers in m_g are touched, so ones whose BuidX delay has not
                            // ended get no filter. A reset reactivates every child, so the filter
                            // has to be requested again after a reload.
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                m_g[i].SetActive(true);
                            }
                        }
                        break;
                    case "0default":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 1)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "1default":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 0)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "2music":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "picture" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "video")
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "2video":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "picture" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "music")
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "2picture":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "music" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "video")
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "1music":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "picture" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "video" || m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 0)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "1video":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "picture" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "music" || m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 0)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "1picture":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "music" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "video" || m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 0)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "0music":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "picture" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "video" || m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 1)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "0video":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "picture" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "music" || m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 1)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                    case "0picture":
                        {
                            for (int i = 0; i < m_g.Count; i++)
                            {
                                if (m_g[i].GetComponent<MoveOnOff>().WhatType() == "music" || m_g[i].GetComponent<MoveOnOff>().WhatType() == "video" || m_g[i].GetComponent<MoveOnOff>().GetWMzhi() == 1)
                                {
                                    m_g[i].SetActive(false);
                                }
                                else
                                {
                                    m_g[i].SetActive(true);
                                }
                            }
                        }
                        break;
                        
                }


            }

            // A reset requested by RestUrl only runs while OverAll.AllRun is true and no load is in
            // flight. Until then it waits, and the flag stays set.
            if (isRest && isCanRest)
            {
                // ReadJD and ReadCount go to zero before loading, so AddRead calls from the new
                // markers are counted from scratch.
                isRest = false;
                ReadCount = 0;
                ReadJD = 0;
                // isCanRest holds a second load while one is in flight. It is set back by AddRead
                // when all markers have reported, by an empty list, or by a failed request.
                if (isCanRest)
                {
                    // Every child is reactivated and hidden, including ones beyond the new list's
                    // length. BuidX later rescales the first ReadCount of them by index.
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).gameObject.SetActive(true);
                        transform.GetChild(i).transform.localScale = Vector3.zero;
                    }
                    // Emptied so the filter no longer reaches markers from the previous list.
                    m_g.Clear();
                    isCanRest = false;
                    StartCoroutine(DuQutext());

                }
            }

        }
    }
    /// <summary>
    /// This only raises flags. The list is fetched in Update, and CanChangeType stays false until
    /// every marker has reported through AddRead, or the list comes back empty.
    /// </summary>
    public void RestUrl(string _url)
    {
        // Marks the scene as not fully loaded until AddRead or the empty-list path sets isAllOver
        // again.
        OverAll.isAllOver = false;
        m_url = _url;
        //type chage with not;
        OverAll.CanChangeType = false;
        isRest = true;
        // Clearing isChuShi lets Update close the loading screen again for this load.
        isChuShi = false;
    }

    /// <summary>
    /// Fetches the list at m_url and starts one BuidX per tag. It does not wait for them, so it
    /// ends while markers are still being placed.
    /// </summary>
    IEnumerator DuQutext()//read text
    {

        WWW www = new WWW(m_url);
        yield return www;
        // On a failed request only isCanRest is restored. CanChangeType and isAllOver stay false,
        // and isRest is already cleared, so nothing reloads until RestUrl or SetQuad is called
        // again.
        if (www.error != null)
        {
            isCanRest = true;

        }
        else if (www.isDone)
        {
            JsonData jd = JsonMapper.ToObject(www.text);
            // The count is taken once here, and it is the value AddRead compares against.
            ReadCount = jd["data"]["tag_list"].Count;
            // An empty list closes the loading screen and reopens the reset and type change right
            // away, because no AddRead call will come to do it.
            if (ReadCount ==0)// this read 
            {
                OverAll.jo.Call("surround_close_loading", string.Empty);
                OverAll.isAllOver = true;
                isCanRest = true;
                OverAll.CanChangeType = true;
            }
            else
            {
                // m_lizi is shown only when is_need_snow is the string "1". The empty-list path
                // leaves it as it was.
                if (jd["data"]["is_need_snow"].ToString() == "1")
                {
                    m_lizi.SetActive(true);
                }
                else
                {
                    m_lizi.SetActive(false);
                }
                for (int i = 0; i < ReadCount; i++)
                {//star.
                    if (jd["data"]["tag_list"][i]["type"].ToString() == "music")
                    {
                        if (jd["data"]["tag_list"][i]["qiniu_key"].ToString() != string.Empty)
                        {
                            type_key = jd["data"]["tag_list"][i]["qiniu_album_pic"].ToString();
                        }
                        else
                        {
                            type_key = jd["data"]["tag_list"][i]["qiniu_key"].ToString();
                        }
                    }
                    else
                    {
                        type_key = jd["data"]["tag_list"][i]["qiniu_key"].ToString();
                    }

                    // Index i is passed both as the delay step and as the child index, so tag 3
                    // waits 0.3 s and sets up child 3.
                    StartCoroutine(BuidX(
                        i, 
                        jd["data"]["tag_list"][i]["azimuth"].ToString(),
                        jd["data"]["tag_list"][i]["distance"].ToString(),
                        i,
                        jd["data"]["tag_list"][i]["user_id"].ToString(),
                        type_key,
                        jd["data"]["tag_list"][i]["content"].ToString(),
                        jd["data"]["tag_list"][i]["type"].ToString(),
                        jd["data"]["tag_list"][i]["distance"].ToString(),
                        jd["data"]["tag_list"][i]["user_img"].ToString(),
                        jd["data"]["tag_list"][i]["sex"].ToString(),
                        jd["data"]["tag_list"][i]["mood_id"].ToString(),
                        jd["data"]["tag_list"][i]["street_address"].ToString()));
                }
            }


        }


        yield return null;
    }
    public void OpenZheZhao()
    {
        m_zhezhao.SetActive(true);
    }
    public void CloseZheZhao()
    {
        m_zhezhao.SetActive(false);
    }
    public GameObject m_zhezhao;

    public GameObject m_Progress;

    /// <summary>
    /// Uniform scales for the seven distance bands used by SetX and BuidX: up to 30, 30–50, 50–100,
    /// 100–200, 200–300, 300–400 and 400–500. A distance above 500 matches none of them.
    /// </summary>
    public float m_1 = 3;
    public float m_2 = 5;
    public float m_3 = 7;
    public float m_4 = 9;
    public float m_5 = 11;
    public float m_6 = 9;
    public float m_7 = 11;

    /// <summary>
    /// Speeds for the same seven bands, passed to setSpeen.
    /// </summary>
    public int m_s1 = 20;
    public int m_s2 = 20;
    public int m_s3 = 20;
    public int m_s4 = 20;
    public int m_s5 = 20;
    public int m_s6 = 20;
    public int m_s7 = 20;
    /// <summary>
    /// Reads the current value of the Slider on m_Progress on each call.
    /// </summary>
    public float GetValu()
    {
        return m_Progress.GetComponent<Slider>().value;
    }



    private string m_DMUrl;
    private bool isDMJiaZai = false;
    /// <summary>
    /// Like the other setters, this only flags the load, so two calls in one frame start one load
    /// with the last URL.
    /// </summary>
    public void SetDmUrl(string _url)
    {
        m_DMUrl = _url;
        isDMJiaZai = true;
    }
    /// <summary>
    /// Counts DMDuQu runs. From the second run on, the previous items are closed and cleared before
    /// the new fetch.
    /// </summary>
    private int m_numb = 0;
    public GameObject m_danmuBuild;
    IEnumerator DMDuQu()
    {
        if (m_numb > 0)// did sth;
        {
            m_danmuBuild.GetComponent<DMOpen>().CloseDM();
            m_danmuBuild.GetComponent<DMOpen>().ClearDM();
        }
        m_numb++;
        WWW www = new WWW(m_DMUrl);
        yield return www;
        if (www.isDone)
        {
            JsonData jd = JsonMapper.ToObject(www.text);

            for (int i = 0; i < jd["data"]["tag_list"].Count; i++)
            {
                m_danmuBuild.GetComponent<DMOpen>().AddDanMu(jd["data"]["tag_list"][i]["content"].ToString());
            }

        }
        // StartDanMu runs after the loop whether or not any item was added.
        m_danmuBuild.GetComponent<DMOpen>().StartDanMu();
        yield return null;
    }

    string m_js;
    /// <summary>
    /// Positions and sizes o_people from one item. It uses the same bands as BuidX, but with no
    /// 180-degree offset on the azimuth, no delay, and no entry in m_g.
    /// </summary>
    IEnumerator SetX(string _jd, string _jl, string id, string image, string contect, string type, string _long,
           string user_image, string _wmZhi, string _mood, string _dizhi)
    {
        //setview
        float height = float.Parse(_jl);
        // Distances under 20, negatives included, are raised to 30 for placement while height
        // keeps the raw value. For example, '10' gives distance 30 and height 10 / 5 = 2, and the
        // label still reads 10m.
        if (height < 20)
        {
            _jl = "30";
        }

        // Converts degrees to radians, so azimuth 90 becomes about 1.571.
        float angle = float.Parse(_jd) * 3.1415926f / 180;
        float distance = float.Parse(_jl);
        o_people.gameObject.GetComponent<MoveOnOff>().SetLong(distance);
        o_people.gameObject.GetComponent<MoveOnOff>().SetInfo(id, image, contect, type, user_image, _mood);
        o_people.gameObject.GetComponent<V2Type>().SetInfo(id, image, user_image, contect, type, _dizhi);
        o_people.gameObject.GetComponent<MoveOnOff>().SetWMan(int.Parse(_wmZhi));
        //大小//height//speden
        o_people.gameObject.GetComponentInChildren<TextMesh>().text = _long + "m";
        // Each band sets a look time of 1 to 7, a scale, a size and a speed, and divides the
        // height by 5, 5, 5, 4, 3, 2 or 1.5. Beyond 500 none of this runs, so height stays the raw
        // distance and the scale is left as it was.
        if (distance >= 0 && distance <= 30)
        {
            height /= 5;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(1);
            o_people.gameObject.transform.localScale = new Vector3(m_1, m_1, m_1);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_1);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s1);
        }
        else if (distance > 30 && distance <= 50)
        {
            height /= 5;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(2);
            o_people.gameObject.transform.localScale = new Vector3(m_2, m_2, m_2);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s2);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_2);
        }
        else if (distance > 50 && distance <= 100)
        {
            height /= 5;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(3);
            o_people.gameObject.transform.localScale = new Vector3(m_3, m_3, m_3);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s3);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_3);
        }
        else if (distance > 100 && distance <= 200)
        {

            height /= 4;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(4);
            o_people.gameObject.transform.localScale = new Vector3(m_4, m_4, m_4);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s4);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_4);
        }
        else if (distance > 200 && distance <= 300)
        {
            height /= 3;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(5);
            o_people.gameObject.transform.localScale = new Vector3(m_5, m_5, m_5);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s5);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_5);
        }
        else if (distance > 300 && distance <= 400)
        {
            height /= 2;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(6);
            o_people.gameObject.transform.localScale = new Vector3(m_6, m_6, m_6);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s6);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_6);
        }
        else if (distance > 400 && distance <= 500)
        {
            height /= 1.5f;
            o_people.gameObject.GetComponent<MoveOnOff>().setLookTime(7);
            o_people.gameObject.transform.localScale = new Vector3(m_7, m_7, m_7);
            o_people.gameObject.GetComponent<MoveOnOff>().setSpeen(m_s7);
            o_people.gameObject.GetComponent<MoveOnOff>().setSize(m_7);
        }
        // Azimuth is measured in the XZ plane from +X toward +Z. Azimuth 90 at distance 150 (band
        // 100–200, height 150 / 4) gives about (0, 37.5, 150).
        o_people.gameObject.transform.localPosition = new
       Vector3(Mathf.Cos(angle) * distance,
     height, Mathf.Sin(angle) * distance);
        // The final local position is also handed to MoveOnOff through SetPosition.
        o_people.gameObject.GetComponent<MoveOnOff>().SetPosition(o_people.gameObject.transform.localPosition);
        yield return null;
    }
    /// <summary>
    /// Sets up child i of this object as a list marker. The child must already exist, so the object
    /// needs at least as many children as the list has tags.
    /// </summary>
    IEnumerator BuidX(int _time, string _jd, string _jl, int i, string id, string image, string contect, string type, string _long,
        string user_image, string _wmZhi, string _mood, string _dizhi)//JD,距离
    {
        // As in SetX, a distance under 20 becomes 30 while height keeps the raw value.
        float height = float.Parse(_jl);
        if (height < 20)
        {
            _jl = "30";
        }
        // The 180-degree offset turns list markers to the opposite side from SetX. Azimuth 90 at
        // distance 150 gives 270 degrees and a position near (0, 37.5, -150).
        float angle = (float.Parse(_jd) + 180) * 3.1415926f / 180;
        float distance = float.Parse(_jl);
        // Waits 0.1 s per index in scaled time, so markers appear one after another. With
        // Time.timeScale at zero from StopGame, they wait until PlayGame.
        yield return new WaitForSeconds(_time * 0.1f);
        //when wake up;
        transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().SetLong(distance);
        transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().SetInfo(id, image, contect, type, user_image, _mood);
        transform.GetChild(i).gameObject.GetComponent<V2Type>().SetInfo(id, image, user_image, contect, type, _dizhi);

        transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().SetWMan(int.Parse(_wmZhi));
        transform.GetChild(i).gameObject.transform.parent = transform;
        // The rename runs on every load, so names follow the latest list order.
        transform.GetChild(i).gameObject.name = "Xin" + i.ToString();
        transform.GetChild(i).gameObject.GetComponentInChildren<TextMesh>().text = _long + "m";
        //大小//height//speden
        if (distance >= 0 && distance <= 30)
        {
            height /= 5;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(1);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_1, m_1, m_1);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_1);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s1);
        }
        else if (distance > 30 && distance <= 50)
        {
            height /= 5;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(2);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_2, m_2, m_2);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s2);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_2);

        }
        else if (distance > 50 && distance <= 100)
        {
            height /= 5;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(3);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_3, m_3, m_3);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s3);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_3);
        }
        else if (distance > 100 && distance <= 200)
        {
            height /= 4;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(4);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_4, m_4, m_4);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s4);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_4);
        }
        else if (distance > 200 && distance <= 300)
        {
            height /= 3;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(5);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_5, m_5, m_5);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s5);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_5);
        }
        else if (distance > 300 && distance <= 400)
        {
            height /= 2;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(6);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_6, m_6, m_6);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s6);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_6);
        }
        else if (distance > 400 && distance <= 500)
        {
            height /= 1.5f;
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setLookTime(7);
            transform.GetChild(i).gameObject.transform.localScale = new Vector3(m_7, m_7, m_7);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSpeen(m_s7);
            transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().setSize(m_7);
        }

        transform.GetChild(i).gameObject.transform.localPosition = new
        Vector3(Mathf.Cos(angle) * distance,
        height, Mathf.Sin(angle) * distance);
        transform.GetChild(i).gameObject.GetComponent<MoveOnOff>().SetPosition(transform.GetChild(i).gameObject.transform.localPosition);
        // A marker is added only after setup, so the filter never sees one still waiting.
        // Out-of-band markers are added too, though they stay at zero scale.
        m_g.Add(transform.GetChild(i).gameObject);


        yield return null;
    }
    /// <summary>
    /// Scaled to zero and back by the view switches only when OverAll.isPeople is true.
    /// </summary>
    public GameObject PeopleAll;
    /// <summary>
    /// c_1 to c_4 are deactivated in the single-item view and reactivated on restore.
    /// </summary>
    public GameObject c_1;
    public GameObject c_2;
    public GameObject c_3;
    public GameObject c_4;
    bool isBiaoQianChange = false;
    bool isBiaoQianHuanYuan = false;
    /// <summary>
    /// Stores the single-item URL and makes the arrow track o_people from the next frame; Update
    /// does the rest.
    /// </summary>
    public void BiaoQianChange(string _url)
    {
        m_js = _url;
        OverAll.LookPeople = false;
        isBiaoQianChange = true;
    }
    public void BiaoQianHuanYuan()
    {
        // The arrow is hidden at once, while the rest of the restore waits for the next Update.
        JianTou.transform.localScale = Vector3.zero;
        isBiaoQianHuanYuan = true;
    }

}
