/*
 * Places a pooled building on one side of the road, facing one of two ways, and returns it to the
 * object pool when it collides with an object named "DeadEnd". Init must run before that
 * collision, since it is what subscribes the unspawn handler to GoDead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

class Building : Item
{
    private bool towards;

    public Transform[] tits;

    #region User Defined Function

    private event Action<Building> GoDead;

    /// <summary>
    /// 设置方向和过道属性
    /// </summary>
    /// <param name="towards"></param>
    public void Init(bool towards,float posX)
    {
        this.towards = towards;
        if (towards)
        {
            transform.rotation = Quaternion.identity;
            transform.position = new Vector3(posX, transform.position.y+0.3f, transform.position.z + 11.0f);
        }
        else
        {
            // The quaternion (0, 1, 0, 0) is a 180-degree turn about the y axis, so this building
            // faces the opposite way and sits 11 units back instead of forward.
            transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
            transform.position = new Vector3(posX, transform.position.y + 0.3f, transform.position.z - 11.0f);
        }

        GoDead -= ListenDead;
        GoDead += ListenDead;
    }

    private void Reset()
    {
        transform.position = Vector3.zero;
    }

    #endregion

    #region

    private void ListenDead(Item obj)
    {
        Singleton<Game>.Instance.ObjectPool.Unspawn(gameObject);
    }

    #endregion

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "DeadEnd")
        {
            GoDead(this);
        }
    }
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
