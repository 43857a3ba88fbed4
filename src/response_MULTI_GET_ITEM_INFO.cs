/// <summary>
/// Parses the exchange entries under "exchangeInfo" and converts each one into a MultiExchangeInfo,
/// keeping the same order.
/// </summary>
public class response_MULTI_GET_ITEM_INFO : responseBase
{
	public response_MULTI_GET_ITEM_INFO_EXCHANGE[] exchanges;

    public response_MULTI_GET_ITEM_INFO(JSONObject json) {
        JSONObject arrayExchange = json.GetJSONObject("exchangeInfo");
        // Entries are parsed only when present and when IsProperArray accepts them with "from".
        // Otherwise the list is empty, and CreateExchangeInfo returns an empty array.
        if (arrayExchange != null && arrayExchange.IsProperArray("from")) {
            this.exchanges = new response_MULTI_GET_ITEM_INFO_EXCHANGE[arrayExchange.Count];
            for (int i = 0; i < arrayExchange.Count; i++) {
                this.exchanges[i] = new response_MULTI_GET_ITEM_INFO_EXCHANGE(arrayExchange[i]);
            }
        } else {
            this.exchanges = new response_MULTI_GET_ITEM_INFO_EXCHANGE[0];
        }
    }
    
    public MultiExchangeInfo[] CreateExchangeInfo() {
        MultiExchangeInfo[] list;
        list = new MultiExchangeInfo[this.exchanges.Length];
        for (int i = 0; i < list.Length; i++) {
            list[i] = new MultiExchangeInfo();
            list[i].exchangeId = this.exchanges[i].exchangeId;
            // isSecret counts as true for any value above 0. So 1 or 2 give true, while 0 or a
            // negative value give false.
            list[i].isSecret = this.exchanges[i].isSecret > 0 ? true : false;
            list[i].limitType = (MultiExchangeInfo.LIMIT_TYPE)this.exchanges[i].limitType;
            list[i].limitCount = this.exchanges[i].limitCount;
            list[i].exchangeCount = this.exchanges[i].exchangeCount;
            // Array assignment copies the reference, so the MultiExchangeInfo shares the froms and
            // tos arrays with this response object. A change made through one is seen through the
            // other.
            list[i].froms = this.exchanges[i].froms;
            list[i].tos = this.exchanges[i].tos;
        }
        return list;
    }
}
