/*
 * Serializable WerewolfRole subclass that only forwards its role type.
 */
using UnityEngine;
using System;

//白狼王
[Serializable]
public class WhiteWolfRole : WerewolfRole {
    public WhiteWolfRole(RoleType type) : base(type) { }
}
