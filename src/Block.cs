/*
 * Returns a spawned block to the shared object pool one second after Init starts its timer
 * coroutine, through the private GoDead event whose handler unspawns the game object.
 */
using System;
using UnityEngine;
using System.Collections;

class Block : Item
{

    #region User Define Function

    private event Action<Block> GoDead;

    public void Init()
    {
        // Removing before adding leaves exactly one ListenDead subscription when a pooled block is
        // initialized again.
        GoDead -= ListenDead;
        GoDead += ListenDead;
        StartCoroutine(IEDestroy());
    }

    private IEnumerator IEDestroy()
    {
        yield return new WaitForSeconds(1.0f);
        GoDead(this);
    }

    private void Reset()
    {
        transform.position = Vector3.zero;
    }

    #endregion

    #region Listener

    private void ListenDead(Item obj)
    {
        Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
    }

    #endregion
    #region Override Items

    public override void OnSpawn()
    {
        base.OnSpawn();
    }

    public override void OnUnspawn()
    {
        base.OnUnspawn();
    }
    #endregion
}
