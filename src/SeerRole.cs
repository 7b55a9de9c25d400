/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;

[Serializable]
public class SeerRole : Role {
	public SeerRole(RoleType type) : base(type) {}

}
