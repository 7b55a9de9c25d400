/*
 * Serializable class with only an empty constructor and no state.
 */
using System;
[Serializable]
public class Skill {

    public Skill() { }
}
