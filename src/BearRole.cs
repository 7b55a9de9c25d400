/*
 * Serializable Role subclass that only passes its role type to Role.
 */
using System;

[Serializable ]
public class BearRole : Role {

	public BearRole(RoleType type) : base(type) { }
}
