/*
 * Shows scrolling danmu text from a pool of child Text objects and a list of strings. Start hides
 * every child and queues it. DanmuAnimation then takes one item every 0.8 seconds, places it at
 * local x 1071 with a random y, and gives it the next string and a random color. It then passes
 * the queue to the item's DMT, which returns the item when its move ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DMOpen : MonoBehaviour
{
    /// <summary>
    /// Holds idle items; DMT.Reset and CloseDM put items back.
    /// </summary>
    Queue<GameObject> Texts = new Queue<GameObject>();
    public int num;
    List<string> m_danmu = new List<string>();
    IEnumerator coroutine;
    /// <summary>
    /// m_cishu stays 1 after the first start, so later starts stop the previous coroutine first.
    /// </summary>
    int m_cishu;
    int m_dm;
    public Color[] TextColors;

    void Start()
    {
        for(int i=0;i<transform.childCount;i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
            transform.GetChild(i).gameObject.transform.SetParent(transform);
            transform.GetChild(i).gameObject.transform.localScale = Vector3.one;
            Texts.Enqueue(transform.GetChild(i).gameObject);
        }
    }
    public void AddDanMu(string _danmu)
    {
        m_danmu.Add(_danmu);
    }
    public void ClearDM()
    {
        if(m_danmu.Count!=0)
        {
            m_danmu.Clear();
        }
    }
    public void StartDanMu()
    {
        m_dm = 0;
        if (OverAll.DMisOpen == true)
        {
            if (m_cishu == 1)
            {
                StopCoroutine(coroutine);
                m_cishu = 0;
            }
            m_cishu++;
            coroutine = DanmuAnimation();
            StartCoroutine(coroutine);
        }
    }
    
    IEnumerator DanmuAnimation()
    {
        while (true)
        {
            // Queue.Dequeue throws if every item is still moving.
            GameObject obj=Texts.Dequeue();
            if (obj)
            {
                obj.transform.localPosition = new Vector3(1071, UnityEngine.Random.Range(-512, 512));
                // m_danmu must hold at least one string here.
                obj.GetComponent<Text>().text = m_danmu[m_dm];
                obj.GetComponent<Text>().color= TextColors[UnityEngine.Random.Range(0, TextColors.Length)];
                obj.SetActive(true);
                m_dm++;
                // With three strings the index runs 0, 1, 2, 0.
                if(m_dm==m_danmu.Count)
                {
                    m_dm = 0;
                }
                obj.GetComponent<DMT>().Reset(Texts);
            }
            // Each item is away for about 10 seconds, so a steady loop keeps about 13 items in
            // use.
            yield return new WaitForSeconds(0.8f);
            
        }
    }
    public void OpenDM()
    {
        // Resumes the stored coroutine without resetting m_dm.
        StartCoroutine(coroutine);
    }
    public void CloseDM()
    {
        // Killed tweens never call OnComplete, so the items have to be queued again below.
        DOTween.KillAll();
        StopCoroutine(coroutine);
        // Only active children are found here, so idle items already in the queue are not added
        // twice.
        foreach (DMT danmu in transform.GetComponentsInChildren<DMT>())
        {
            Texts.Enqueue(danmu.gameObject);
            danmu.gameObject.SetActive(false);
        }
    }
}
