using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SharedLib;
using UnityEngine;

/// <summary>
/// класс для кэширования объектов типа TItemScript
/// который могут создавать(переиспользовать) и обновлять элементов переиспользовать
/// ожидается, что все эти объекты будeт помещены в пустой контейнер itemsContainer, 
/// как дочернние обьекты и в префаб itemPrefab
/// </summary>
/// <typeparam name="TItemScript">тип передаваемых обьектов</typeparam>
public class ItemsCache<TItemScript> where TItemScript : Component
{
    /// <summary>
    /// контейнер для обьектов типа TItemScript
    /// </summary>
    private List<TItemScript> itemsInCache = new List<TItemScript>();
    private int currentItemIndex;
    private GameObject itemsContainer;
    private TItemScript prefab;



    /// <summary>
    /// Hidden so a cache always has a prefab and a container.
    /// </summary>
    private ItemsCache()
    {
    }

    public ItemsCache(TItemScript itemPrefab, GameObject itemsContainer)
    {
        prefab = itemPrefab;
        this.itemsContainer = itemsContainer;
        // Children already in the container are adopted as pooled items and hidden, so they are
        // reused before any new prefab copy is made.
        foreach (Transform t in this.itemsContainer.transform)
        {
            t.gameObject.SetActive(false);
            // A child without a TItemScript component is added as null and will fail once it is
            // handed out.
            itemsInCache.Add(t.GetComponent<TItemScript>());
        }
    }
    
    /// <summary>
    /// выполняет проход по коллекции items,
    /// создает(реиспользует) или берет необходимые обьекты TItemScript и выполняет для каждого итема из items действие из ActionForeach
    /// при этом напрямую итерирует коллекцию;
    /// </summary>
    public void Refresh<TItem>(IEnumerable<TItem> items, Action<TItemScript,TItem> ActionForeach)
    {
        // The reset, fill and trim steps run in this order, so items beyond the new count end up
        // hidden rather than destroyed. With 5 cached and 3 items, indexes 3 and 4 are
        // deactivated.
        StartChanging();
        // Items is enumerated exactly once.
        foreach (TItem item in items)
        {
            TItemScript t = CreateOrGetItem();
            ActionForeach(t, item);
        }
        EndChanging();
    }


    /// <summary>
    /// начало работы с контейнером TItemScript
    /// </summary>
    public void StartChanging()
    {
        currentItemIndex = 0;
    }

    /// <summary>
    /// получение обьекта TItemScript из кэша
    /// </summary>
    public TItemScript CreateOrGetItem(Func<TItemScript> createFunc, bool setActive = true)
    {
        TItemScript t;
        // Reuses pooled items in order and creates one only when the pool is used up, so the pool
        // only grows and never shrinks.
        if (itemsInCache.Count <= currentItemIndex)
        {
            t = createFunc();
            itemsInCache.Add(t);
        }
        else
        {
            t = itemsInCache[currentItemIndex];
        }
        // Passing setActive false hands out a hidden item that still counts as used, so
        // EndChanging leaves it as it is.
        if (setActive && t.gameObject.activeSelf == false)
        {
            t.gameObject.SetActive(true);
        }

        // Every call takes up a slot until the next StartChanging.
        currentItemIndex++;
        return t;
    }

    /// <summary>
    /// получение обьекта TItemScript из кэша
    /// </summary>
    public TItemScript CreateOrGetItem(bool setActive = true)
    {
        return CreateOrGetItem(() => (itemsContainer).AddChild(prefab).GetComponent<TItemScript>(), setActive);
    }

    /// <summary>
    /// прекращение работы с контейнером TItemScript
    /// </summary>
    public void EndChanging()
    {
        // Items handed out in this pass keep their state, and every later item is hidden.
        for (int i = currentItemIndex; i < itemsInCache.Count; i++)
        {
            GameObject go = itemsInCache[i].gameObject;
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }
}




/// <summary>
/// класс для кэширования объектов типа GameObject
/// который могут создавать(переиспользовать) и обновлять элементов переиспользовать
/// ожидается, что все эти объекты будeт помещены в пустой контейнер itemsContainer, 
/// как дочернние обьекты и в префаб itemPrefab
/// </summary>
public class ItemsCacheObj
{
    /// <summary>
    /// контейнер для обьектов типа GameObject
    /// </summary>
    private List<GameObject> itemsInCache = new List<GameObject>();
    private int currentItemIndex;
    private GameObject itemsContainer;
    private GameObject prefab;



    private ItemsCacheObj()
    {
    }

    /// <summary>
    /// Same pooling rules as ItemsCache, but items are plain GameObjects, so no component lookup
    /// can give null.
    /// </summary>
    public ItemsCacheObj(GameObject itemPrefab, GameObject itemsContainer)
    {
        prefab = itemPrefab;
        this.itemsContainer = itemsContainer;
        foreach (Transform t in this.itemsContainer.transform)
        {
            t.gameObject.SetActive(false);
            itemsInCache.Add(t.gameObject);
        }
    }

    /// <summary>
    /// выполняет проход по коллекции items,
    /// создает(реиспользует) или берет необходимые обьекты GameObject и выполняет для каждого итема из items действие из ActionForeach
    /// при этом напрямую итерирует коллекцию;
    /// </summary>
    public void Refresh<TItem>(IEnumerable<TItem> items, Action<GameObject, TItem> ActionForeach)
    {
        StartChanging();
        foreach (TItem item in items)
        {
            GameObject t = CreateOrGetItem();
            ActionForeach(t, item);
        }
        EndChanging();
    }


    /// <summary>
    /// начало работы с контейнером
    /// </summary>
    public void StartChanging()
    {
        currentItemIndex = 0;
    }

    /// <summary>
    /// получение обьекта GameObject из кэша
    /// </summary>
    public GameObject CreateOrGetItem()
    {
        GameObject t;
        if (itemsInCache.Count <= currentItemIndex)
        {
            t = (itemsContainer).AddChild(prefab);
            itemsInCache.Add(t);
        }
        else
        {
            t = itemsInCache[currentItemIndex];
        }
        // Unlike the generic cache, every item handed out is always activated.
        if (t.activeSelf == false)
        {
            t.SetActive(true);
        }

        currentItemIndex++;
        return t;
    }


    /// <summary>
    /// прекращение работы с контейнером
    /// </summary>
    public void EndChanging()
    {
        for (int i = currentItemIndex; i < itemsInCache.Count; i++)
        {
            GameObject go = itemsInCache[i];
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }
}
