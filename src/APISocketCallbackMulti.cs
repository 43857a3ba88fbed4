/*
 * Carries a batch of multiplayer commands to and from the socket API. The parameter side writes
 * the shared common fields and request parameters, then the commandList array; each element of
 * that array delegates to its own APISocketMultiCommand. The callback side runs the common
 * response step, then rebuilds userId and the command array from the echoed requestParams object.
 * After construction the callback holds a non-null command array, and it stays empty until a valid
 * list arrives.
 */
using UnityEngine;

public class APISocketParameterMultiCommand : APISocketParameterBase
{
	private const string KEY_USER_ID = "userId";
	private const string KEY_LIST = "commandList";

	public int userId;
    public APISocketParameterMultiCommandList[] lists;

	public APISocketParameterMultiCommand()
    {
    }

	public override void SetRequest(APISocketMessage message)
    {
        APISocketMultiCommon.SetCommon(message);
        APISocketMultiCommon.SetRequestParams(message);
		message.AddMessageParam(KEY_LIST, lists);
    }
}

public class APISocketParameterMultiCommandList : APISocketParameterBase
{
    public APISocketMultiCommand command;

	public APISocketParameterMultiCommandList()
    {
        // Each list entry starts with its own command so SetRequest can delegate without a null
        // check.
        command = new APISocketMultiCommand();
    }

    public override void SetRequest(APISocketMessage message)
    {
        command.SetRequest(message);
    }
}

public class APISocketCallbackMultiCommand : APISocketCallbackBase
{
    private const string KEY_USER_ID = "userId";
    private const string KEY_COMMAND_LIST = "commandList";

	public int userId;

    public APISocketMultiCommand[] commands;

	public APISocketCallbackMultiCommand()
    {
		userId = 0;

        commands = new APISocketMultiCommand[0];
	}

	/// <summary>
	/// Rebuilds commands from requestParams; a missing requestParams is logged as a warning and
	/// nothing further is read.
	/// </summary>
	public override void GetResponse(JSONObject json)
    {
		APISocketMultiCommon.GetResponse(json);

		JSONObject requestParams = json.GetJSONObject("requestParams");

		if (requestParams == null)
		{
			Debug.LogWarning("no exist requestParams");
			return;
		}

		userId = requestParams.GetInt(KEY_USER_ID);

        JSONObject jsonCommands = requestParams.GetJSONObject(KEY_COMMAND_LIST);

        // A list that is missing or fails the IsProperArray check for monsterId resets commands to
        // empty instead of keeping the previous array.
        if (jsonCommands != null && jsonCommands.IsProperArray("monsterId"))
        {
            int count = jsonCommands.Count;

            commands = new APISocketMultiCommand[count];

            for (int i = 0; i < count; ++i)
            {
                commands[i] = new APISocketMultiCommand(jsonCommands[i]);
            }
        }
        else
        {
			commands = new APISocketMultiCommand[0];
		}
	}

	public void DumpLog()
	{
		Debug.Log( "## APISocketCallbackMultiCommand" );
		Debug.Log( "# userId = " + userId );
        Debug.Log("# command num = " + commands.Length);
		for( int i = 0; i < commands.Length; ++i )
		{
			commands[ i ].DumpLog( i );
		}
	}
}
