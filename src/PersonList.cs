/*
 * Serializable string-only record of a seat number, role type and role status.
 */
using System;
[Serializable]
public class PersonList {
    public string seatNo;
    public string roleType;
    public string roleStatus;
}
