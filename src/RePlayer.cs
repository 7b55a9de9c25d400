/*
 * Serializable replay record with end time, id, log entries and a participant list.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class RePlayer {
    public string endTime;
    public string id;
    public List<Logs> logs;
    public List<PersonList> personList;

}
