/*
 * Keeps a fixed-size array of inactive copies of one object and hands them out by activating them.
 * CreatePool must run before GetObject, because it sets the source object and fills the array.
 * GetObject returns null when every copy is active, and a copy becomes available again once it is
 * deactivated.
 */
using UnityEngine;

public class Pool : MonoBehaviour
{
    GameObject[] ObjectPool;
    GameObject ObjectToPool;

    /// <summary>
    /// Creates a Pool of a specific object and the amount of objects
    /// </summary>
    /// <param name="ObjectToPool">Object to Pool</param>
    /// <param name="numberOfObjects">Amount</param>
    public void CreatePool(GameObject ObjectToPool, int numberOfObjects)
    {
        ObjectPool = new GameObject[numberOfObjects];
        this.ObjectToPool = ObjectToPool;

        for (int i = 0; i < ObjectPool.Length; i++)
        {
            ObjectPool[i] = Instantiate(ObjectToPool);
            ObjectPool[i].SetActive(false);
        }
    }

    public GameObject GetObject()
    {
        for (int i = 0; i < ObjectPool.Length; i++)
        {
            if (ObjectPool[i])
            {
                if (!ObjectPool[i].activeSelf)
                {
                    ObjectPool[i].SetActive(true);
                    return ObjectPool[i];
                }
            }
            else
            {
                // A destroyed slot gets a fresh inactive copy, but that copy is not returned on
                // this pass, because the scan moves on to the next index.
                ObjectPool[i] = Instantiate(ObjectToPool);
                ObjectPool[i].SetActive(false);
            }
        }
        return null;
    }
}
