/*
 * Reuses GameObjects per prefab instead of instantiating and destroying them. PoolsControll keeps
 * one Pool child per prefab, built in Awake from poolPrefs or on the first request, and its static
 * methods go through the last instance to wake. A Pool hands out its first inactive object,
 * creates one when none is idle, and tracks handed-out objects in an active list. Repool finds the
 * owning pool by searching those active lists and destroys objects that no pool owns.
 */
using System.Collections.Generic;
using UnityEngine;
public enum PoolType
{
    die, hidden
}
public class CanPoolObject : MonoBehaviour
{
    public PoolType poolType;
    public void RePool()
    {
        PoolsControll.Repool(gameObject);
    }

    /// <summary>
    /// Unity calls this when no camera sees the renderer any longer; only hidden-type objects
    /// return themselves here, and other objects must call RePool.
    /// </summary>
    public virtual void OnBecameInvisible()
    {
        if(poolType == PoolType.hidden)
        {
            RePool();
        }
    }
}
public class Pool : MonoBehaviour
{
    List<GameObject> lstPoolInActive = new List<GameObject>();
    List<GameObject> lstPoolActive = new List<GameObject>();

    public GameObject objectPref;

    private void Start()
    {
        
    }

    public void CreateObject()
    {
        GameObject ob = Instantiate(objectPref, transform.position, Quaternion.identity, transform);
        ob.SetActive(false);
        lstPoolInActive.Add(ob);
    }

    public GameObject GetObject()
    {
        if(lstPoolInActive.Count == 0)
        {
            CreateObject();
        }    
        // Handed-out objects keep the transform and state they had when returned, so callers must
        // set them.
        GameObject ob = lstPoolInActive[0];
        lstPoolInActive.Remove(ob);
        lstPoolActive.Add(ob);
        ob.SetActive(true);
        return ob;
    }

    public void Repool(GameObject ob)
    {
        ob.SetActive(false);
        // Because of the Contains checks, returning the same object twice does no harm.
        if (!lstPoolInActive.Contains(ob))
        {
            lstPoolInActive.Add(ob);
        }    
        if (lstPoolActive.Contains(ob))
        {
            lstPoolActive.Remove(ob);
        }
    }

    public bool IsContain(GameObject ob)
    {
        return lstPoolActive.Contains(ob);
    }    
}    

public class PoolsControll : MonoBehaviour
{
    Dictionary<GameObject, Pool> poolDiction = new Dictionary<GameObject, Pool>();

    static PoolsControll instance;
    public GameObject[] poolPrefs;

    private void Awake()
    {
        instance = this;
        CreatePool();
    }

    private void CreatePool()
    {
        foreach(GameObject ob in poolPrefs)
        {
            CreatePool(ob);
        }    
    }

    private void CreatePool(GameObject prefab)
    {
        if(prefab == null)
        {
            return;
        }
        GameObject another = new GameObject("Pool_" + prefab.name);
        Pool pool = another.AddComponent<Pool>();
        pool.objectPref = prefab;
        another.transform.parent = transform;
        poolDiction.Add(prefab, pool);

    }    
    public static GameObject GetObjectPool(GameObject ob)
    {
        try
        {
            if (!instance.poolDiction.ContainsKey(ob))
            {
                instance.CreatePool(ob);
            }
            return instance.poolDiction[ob].GetObject();
        }
        catch
        {
            // Fallback when the lookup or pool creation throws, for example with no instance set;
            // objects made here belong to no pool, so Repool destroys them.
            return Instantiate(ob, Vector3.zero, Quaternion.identity);
        }
    
    }
    public static void Repool(GameObject ob)
    {
        Pool a = instance.GetPools(ob);
        if(a == null)
        {
            Destroy(ob);
            return;
        }    
        a.Repool(ob);
    }

    Pool GetPools(GameObject ob)
    {
        // A linear search over every pool's active list, so its cost grows with the number of
        // pools and live objects.
        foreach(GameObject key in poolDiction.Keys)
        {
            if(poolDiction[key].IsContain(ob))
            {
                return poolDiction[key];
            }
        }
        return null;
    }    
}
