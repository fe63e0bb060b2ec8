/*
 * Slides the item to local x -800 over ten seconds, then hides it and queues it again.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DMT : MonoBehaviour
{
    public void Reset(Queue<GameObject> texts)
    {
        this.transform.DOLocalMoveX(-800,10).OnComplete(() =>
        {
            gameObject.SetActive(false);
            texts.Enqueue(gameObject);
        });
    }
}
