/// <summary>
/// Holds one help category with its title and help items, and writes them as a JSON object with an
/// icon, the title and a topic array. The icon name is taken from GUIViewHelpList's icon list,
/// using the category id as the index.
/// </summary>
public class HelpCategory
{
		//カテゴリーID
		private int category_id;

		//タイトル
		private string title;

		//ヘルプリストアイテム
		private HelpListItem[] items;

		
		public HelpCategory()
		{
			category_id = 0;
			title = string.Empty;
			items = new HelpListItem[0];
		}		

		public int CategoryId
		{
			get { return category_id; }
			set { category_id = value; }
		}
		
		public string Title
		{
			get { return title; }
			set { title = value; }
		}
		
		public HelpListItem[] Items
		{
			get { return items; }
			set { items = value; }
		}


		public void DumpLog(int id)
        {
        }


		public string GetJsonString()
		{
			string jsonstr = string.Empty;
			
			string[] iconNames = GUIViewHelpList.GetHelpIconNames();
			string iconName = string.Empty;
			// An id outside the list leaves the icon empty, e.g. id 5 with three icon names gives
			// an empty icon.
			if ( category_id >= 0 && category_id < iconNames.Length )
			{
				iconName = iconNames[category_id];
			}
			
			jsonstr += "{";
			jsonstr += "\"icon\":\"" + iconName + "\"";
			jsonstr += ",";
			jsonstr += "\"title\":\"" + title + "\"";
			jsonstr += ",";
			jsonstr += "\"topic\":[";
			// Items are separated by commas with none after the last, so two items give "[a,b]".
			for (int i=0; i<items.Length; i++)
			{
				jsonstr += items[i].GetJsonString();
				if ( i < items.Length - 1)
				{
					jsonstr += ",";
				}
			}
			jsonstr += "]";
			jsonstr += "}";
			
			return jsonstr;
		}
}
