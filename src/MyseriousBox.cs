/// <summary>
/// skill is a LitJson.JsonData, which Serializer does not handle, so this record is meant for JSON
/// only.
/// </summary>
public class MyseriousBox 
{
		public int id;//编号
		public string desc;//描述
		public LitJson.JsonData skill;//技能
}
