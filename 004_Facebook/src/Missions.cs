/*
 * Asset holding the MissionData list that mission rows search by type.
 */
using System.Collections.Generic;
using RalroRo;

public class Missions : ScriptableObjectBase<Missions>
{
	public List<MissionData> MissionDatas = new List<MissionData>();
}
