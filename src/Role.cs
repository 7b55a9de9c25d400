/*
 * Abstract serializable base that stores a game role's type, status, display text, icon, skills
 * and day and night death priorities behind plain read-write properties.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public abstract class Role
{
    private RoleType type; //角色类型
    private RoleStatus status;//角色状态
    private string name;//角色名称
    private string describe;//角色描述
    private string icon;//角色图标
    private int dieDay;//白天死亡结算优先级
    private int dieNight;//晚上死亡结算优先级
    private List<Skill> skill;//角色技能

    /// <summary>
    /// Only the type is set here, so the strings and the skill list stay null and both priorities
    /// stay zero until assigned.
    /// </summary>
    public Role(RoleType type)
    {
        this.type = type;
    }

    public string Name { get => name; set => name = value; }
    public string Describe { get => describe; set => describe = value; }
    public string Icon { get => icon; set => icon = value; }
    public RoleType Type { get => type; set => type = value; }
    public List<Skill> Skill { get => skill; set => skill = value; }
    public RoleStatus Status { get => status; set => status = value; }
    public int DieDay { get => dieDay; set => dieDay = value; }
    public int DieNight { get => dieNight; set => dieNight = value; }
}
