/*
 * Holds one entry of a profile comment list: who wrote it (user id, name, leader monster master
 * id), the comment text, a new flag and a receive time. The values are plain fields behind
 * matching get/set properties. The copy constructor and Copy transfer all seven fields from
 * another instance.
 */
using UnityEngine;

//-----------------------------------------
//プロフィールコメント一覧データ
//-----------------------------------------
public class ProfileCommentListItem{
	//変数------------
	private int		new_flg;

	private int		comment_id;

	private int		user_id;
	private string	name;

	private string	comment;

	private int		leader_monster_master_id;
	private string 	recieve_time;
	
	//---------------------------
	// 初期化
	//---------------------------
	public ProfileCommentListItem(){
		// Every field starts at zero or an empty string, never null, so string properties can be
		// read before any data is assigned.
		new_flg					= 0;
		
		comment_id 				= 0;
	
		user_id					= 0;
		name					= string.Empty;
		
		comment 				= string.Empty;
	
		leader_monster_master_id= 0;
		recieve_time			= string.Empty;
	}
	
	//---------------------------
	//ディープコピー
	//コンストラクタ
	//---------------------------
	public ProfileCommentListItem(ProfileCommentListItem _data)
	{
		// Runs Copy on the new instance, so a null _data throws NullReferenceException here.
		Copy(_data);
	}
	
		//---------------------------
	// 散発アクセサ
	//---------------------------
	public int NewFlg{
		get{
			return new_flg;
		}		
		set{
			new_flg = value;
		}
	}
	
	public int CommentId{
		get{
			return comment_id;
		}		
		set{
			comment_id = value;
		}
	}
	
	public int UserId{
		get{
			return user_id;
		}		
		set{
			user_id = value;
		}
	}
	
	public string Name{
		get{
			return name;
		}		
		set{
			name = value;
		}
	}
	
	public string Comment{
		get{
			return comment;
		}		
		set{
			comment = value;
		}
	}

	/// <summary>
	/// ID
	/// </summary>
	/// <value>id</value>
	public int LeaderMonsterMasterId{
		get{
			return leader_monster_master_id;
		}		
		set{
			leader_monster_master_id = value;
		}
	}
	
	public string RecieveTime
	{
		get{
			return recieve_time;
		}		
		set{
			recieve_time = value;
		}
	}
	
	//---------------------------
	// 全要素コピー
	//---------------------------
	public void Copy(ProfileCommentListItem _data)
	{
		// Assigns the seven fields one by one; the strings are immutable, so sharing them with
		// _data leaves the two instances independent.
		new_flg 				= _data.new_flg;
		
		comment_id 				= _data.comment_id;
	
		user_id					= _data.user_id;
		name					= _data.name;
		
		comment 				= _data.comment;
	
		leader_monster_master_id= _data.leader_monster_master_id;
		recieve_time			= _data.recieve_time;
	}
	
	//---------------------------
	// 内訳表示
	//---------------------------
	public void DumpLog(int i)
	{
	}
}
