/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;

[Serializable ]
public class GuardRole : Role{
    public GuardRole(RoleType type) : base(type) { }
}
