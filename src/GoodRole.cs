/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using UnityEngine;
using System;

[Serializable]
public class GoodRole : Role {
    public GoodRole(RoleType type) : base(type) { }
}
