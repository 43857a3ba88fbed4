/*
 * Static helpers mark an offline request as local and its result as a local success, ignoring id
 * and param.
 */
using UnityEngine;

public class APIAccessOffline
{
    public APIAccessOffline() { }

    public static void SetAccessRequest(APIRequest request, int id, APIAccessParameter param)
    {
        request.SetLocal();
    }

    public static void UpdateResult(int id, APIRequestResult result, APIAccessParameter param)
    {
        result.SetSuccessForLocal();
    }
}
