/*
 * Plain serializable data for one service area: an id, a name, a creation time held as a long, and
 * a ServiceAreaType exposed as ServiceAreaEnum. Every property is a direct get and set over its
 * private field, with no validation or conversion. BaseModel below is an empty class.
 */
using System;
using UnityEngine;

[Serializable]
public class ServiceArea
{
    private string id;
    private string name;
    private long createTime;
    private ServiceAreaType serviceAreaType;

    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public long CreateTime
    {
        get
        {
            return createTime;
        }

        set
        {
            createTime = value;
        }
    }

    public ServiceAreaType ServiceAreaEnum
    {
        get
        {
            return serviceAreaType;
        }

        set
        {
            serviceAreaType = value;
        }
    }
}

/// <summary>
/// 数据模型
/// </summary>
public class BaseModel
{

}
