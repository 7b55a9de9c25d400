/*
 * Serializable Role subclass that passes its role type to Role; WhiteWolfRole extends it.
 */
using System;

[Serializable]
public class WerewolfRole : Role {

	public WerewolfRole(RoleType type) : base(type) { }
}
