/*
 * Role subclass that only forwards its role type to Role's constructor.
 */
using UnityEngine;

public class ALLRole : Role {
    public ALLRole(RoleType type) : base(type) { }
}
