/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;
[Serializable]
public class CivilianRole : Role {
	public CivilianRole(RoleType type) : base(type) {}
}
