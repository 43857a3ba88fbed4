/*
 * Checks that the game's data classes turn server payloads into typed values. A JSON reply is
 * parsed by APIRequestResult into a success flag, a warning message and the per-request data that
 * response_MULTI_EXCHANGE_ITEM reads. A socket command is put into an APISocketMessage, encoded as
 * JSON text and as MessagePack bytes, and read back. CommandMessage builds a new message for each
 * encoding, so both reads start from the same fields.
 */
using System;
using System.Collections.Generic;
using MsgPack;
using UnityEngine;
using Xunit;

public class DataLibraryTests
{
	[Fact]
	public void ServerReplyIsParsedIntoResponseClass()
	{
		// Resets the engine host, then adds an APIAgent game object before any reply is parsed.
		EngineHost.Reset();
		new GameObject("APIAgent").AddComponent<APIAgent>();
		string label = APIRequest.GetRequestLabel(APIRequest.REQUEST_ID.MULTI_EXCHANGE_ITEM);
		// The request's data sits in resData under the label that GetRequestLabel gives for
		// MULTI_EXCHANGE_ITEM, which GetActivityResponse later looks up. The second item's
		// assetNum is the string "5", so the asserts also show that a quoted number is read as the
		// int 5.
		string reply = "{\"venus_status\":1,\"resData\":{\"" + label + "\":{"
			+ "\"itemInfo\":[{\"assetCategoryId\":3,\"assetValue\":101,\"assetNum\":2},{\"assetCategoryId\":3,\"assetValue\":102,\"assetNum\":\"5\"}],"
			+ "\"exchangeAssetInfo\":[]}},"
			+ "\"warningData\":{\"w1\":[\"\\u304a\\u77e5\\u3089\\u305b\"]}}";

		APIRequestResult result = new APIRequestResult();
		result.SetData(reply);

		Assert.True(result.IsSuccess());
		// The expected value has a trailing "｜" after the text of the single warning entry.
		Assert.Equal("お知らせ｜", result.GetWarningMessage());
		response_MULTI_EXCHANGE_ITEM res = new response_MULTI_EXCHANGE_ITEM(
			result.GetActivityResponse(APIRequest.REQUEST_ID.MULTI_EXCHANGE_ITEM));
		Assert.Equal(2, res.items.Length);
		Assert.Equal(102, res.items[1].AssetValue);
		Assert.Equal(5, res.items[1].AssetNum);
		// An empty exchangeAssetInfo array gives an empty exchanges array, not null.
		Assert.Empty(res.exchanges);
	}

	/// <summary>
	/// SetRequest writes the command's fields into the message's params.
	/// </summary>
	static APISocketMessage CommandMessage()
	{
		APISocketMultiCommand command = new APISocketMultiCommand();
		command.monsterId = 1201;
		command.categoryType = APISocketMultiCommand.CATEGORY_TYPE.ACTION;
		command.attack = 3500;
		command.isCritical = true;
		command.attribute["combo"] = "4";
		APISocketMessage message = new APISocketMessage();
		message.SetMe(7);
		// The message id "120101" reappears as the number 120101 in the packed content's
		// activityId.
		message.SetMessageId("120101");
		command.SetRequest(message);
		return message;
	}

	[Fact]
	public void SocketMessageIsPackedAndReadBack()
	{
		// JSON: read back the way APISocket reads a text frame, into the game's command class.
		JSONObject json = new JSONObject(CommandMessage().ToJsonString());
		JSONObject content = json.GetJSONObject("content");
		Assert.Equal(7, content.GetInt("me"));
		APISocketMultiCommand fromJson = new APISocketMultiCommand(content.GetJSONObject("params"));
		Assert.Equal(1201, fromJson.monsterId);
		Assert.Equal(APISocketMultiCommand.CATEGORY_TYPE.ACTION, fromJson.categoryType);
		Assert.Equal(3500, fromJson.attack);
		Assert.True(fromJson.isCritical);
		Assert.Equal("4", fromJson.attribute["combo"]);

		// MessagePack: read back the way APISocket reads a binary frame.
		Dictionary<string, object> decoded = (Dictionary<string, object>)new BoxingPacker().Unpack(CommandMessage().ToMsgpackByte());
		// Convert.ToInt32 accepts whatever integer type the unpacker boxed the number as.
		Dictionary<string, object> packedContent = (Dictionary<string, object>)decoded["content"];
		Assert.Equal(120101, Convert.ToInt32(packedContent["activityId"]));
		Dictionary<string, object> packedParams = (Dictionary<string, object>)packedContent["params"];
		Assert.Equal(1201, Convert.ToInt32(packedParams[APISocketMultiCommand.KEY_MONSTER_ID]));
		// The attribute dictionary is packed as a JSON string, not as a nested map.
		Assert.Equal("{\"combo\":\"4\"}", packedParams[APISocketMultiCommand.KEY_ATTRIBUTE]);
	}
}
