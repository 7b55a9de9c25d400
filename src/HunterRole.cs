/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;

[Serializable]
public class HunterRole : Role {

	public HunterRole(RoleType type) : base(type) {}
}
