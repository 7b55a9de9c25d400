/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;

[Serializable]
public class WitchRole : Role {

    public WitchRole(RoleType type) : base(type) { }
}
