/// <summary>
/// Stores one profile entry for a user. It keeps the user id and type, plus detail, comment and
/// play data. When the entry belongs to the player, it keeps only the play data and leaves the
/// detail and the comments null. For any other user, the constructor builds new detail and comment
/// objects from its arguments. Update refreshes the stored data only when the given detail's UserId
/// matches the stored one.
/// </summary>
public class ProfileStackItem
{
	private bool						is_player;
	private int							type;
	private int							user_id;
	private ProfileDetailData			detail_data;
	private ProfileCommentListItem[]	comment_items;
	private ProfilePlayData				play_data;

	/// <summary>
	/// Leaves detail_data, comment_items and play_data null, so Update must not be called on an
	/// entry made this way.
	/// </summary>
	public ProfileStackItem(){
		is_player		= false;
		type			= 0;
		user_id			= 0;
		detail_data		= null;
		comment_items	= null;
		play_data		= null;
	}

	/// <summary>
	/// _detail must be non-null in both branches, because its UserId is read before is_player is
	/// checked; _items is only touched when _isPlayer is false.
	/// </summary>
	public ProfileStackItem(bool _isPlayer, int _type, ProfileDetailData _detail, ProfileCommentListItem[] _items, ProfilePlayData _play){
		is_player = _isPlayer;
		user_id   = _detail.UserId;
		type   = _type;
		if(is_player) {
			detail_data		= null;
			comment_items	= null;
		} else {
			detail_data		= new ProfileDetailData(_detail);
			// The array is newly allocated, so later changes to the caller's _items array do not
			// reach this entry.
			comment_items	= new ProfileCommentListItem[_items.Length];
			for(int i = 0; i < _items.Length; i++){
				comment_items[i] = new ProfileCommentListItem(_items[i]);
			}
		}
		// play_data is created from _play for both players and non-players, so Update can always
		// call Copy on it after this constructor.
		play_data = new ProfilePlayData(_play);
	}

	public bool IsPlayer{
		get{return is_player;}
		set{is_player = value;}
	}
	public int Type{
		get{return type;}
		set{type = value;}
	}
	public int UserId{
		get{return user_id;}
		set{user_id = value;}
	}
	public ProfileDetailData DetailData{
		get{return detail_data;}
		set{detail_data = value;}
	}
	public ProfileCommentListItem[] CommentItems{
		get{return comment_items;}
		set{comment_items = value;}
	}
	public ProfilePlayData PlayData{
		get{return play_data;}
		set{play_data = value;}
	}

	/// <summary>
	/// Does nothing unless _detail.UserId equals the stored user_id. For a non-player entry it
	/// replaces the comment array with a new one built from _items, and for every matching entry it
	/// copies _play into the existing play_data.
	/// </summary>
	public void Update(ProfileDetailData _detail, ProfileCommentListItem[] _items, ProfilePlayData _play){
		if(user_id == _detail.UserId){ // 見つかった
			if(is_player == false){
				// Relies on detail_data having been created by the five-argument constructor; the
				// existing object is updated in place rather than replaced.
				detail_data.Copy(_detail);
				comment_items = new ProfileCommentListItem[_items.Length];
				for(int i = 0; i < _items.Length; i++){
					comment_items[i] = new ProfileCommentListItem(_items[i]);
				}
			}
			play_data.Copy(_play);
		}
	}
}
