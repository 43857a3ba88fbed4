/// <summary>
/// Pairs a monster id with a STATUS of NONE, DISCOVERY or GET. The int constructor casts without a
/// range check, so 5 yields an unnamed STATUS value. CollectionId calls getMonsterMasterData twice
/// and returns 0 when it finds no data.
/// </summary>
public class monsterAlbumData
{
    public enum STATUS
    {
        NONE,
        DISCOVERY,
        GET,
    }

    private int monsterId;
    private STATUS status;

    public monsterAlbumData()
    {
        monsterId = 0;
        status = STATUS.NONE;
    }

    public monsterAlbumData(int id, int stat)
    {
        this.monsterId = id;
        this.status = (STATUS)stat;
    }

    public int MonsterId
    {
        set { monsterId = value; }
        get { return monsterId; }
    }

    public int CollectionId
    {
        get
        {
            if (masterDataManager.Instance.getMonsterMasterData(monsterId) != null)
            {
                return masterDataManager.Instance.getMonsterMasterData(monsterId).MonsterCollectionId;
            }
            else
            {
                return 0;
            }
        }
    }

    public STATUS Status { set { this.status = value; } get { return status; } }

    public void DumpLog(int i = 0)
    {
    }
}
