/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;

[Serializable]
public class FoolRole : Role {

	public FoolRole(RoleType type) : base(type) { }
}
