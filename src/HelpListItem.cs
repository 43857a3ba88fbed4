/// <summary>
/// Holds one help entry's id, title and relative path, and writes the title and id as a small JSON
/// object for its category's topic list.
/// </summary>
public class HelpListItem
{
		//ヘルプID
		private int help_id;
		
		//タイトル
		private string title;
		
		//ファイルへの後置パス
		private string after_path;

		public HelpListItem()
		{
			help_id = 0;
			title = string.Empty;
			after_path = string.Empty;
		}
		
		public int HelpId
		{
			get { return help_id; }
			set { help_id = value; }
		}
		
		public string Title
		{
			get { return title; }
			set { title = value; }
		}
		
		public string AfterPath
		{
			get { return after_path; }
			set { after_path = value; }
		}
		
		public string AccessPath
		{
			// Computed on each read by passing the stored path to APIAgent.Instance.FixPath; the
			// result is not kept.
			get { return APIAgent.Instance.FixPath(after_path); }
		}


		public void DumpLog(int id)
        {
        }


		public string GetJsonString()
		{
			string jsonstr = string.Empty;
			
			jsonstr += "{";
			jsonstr += "\"title\":\"" + title + "\"";
			jsonstr += ",";
			// The id is written in quotes, as a JSON string rather than a number.
			jsonstr += "\"helpid\":\"" + help_id + "\"";
			jsonstr += "}";
			
			return jsonstr;
		}
}
