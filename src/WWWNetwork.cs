/*
 * Talks to the game server. getServerTime is a coroutine that requests the server time and hands
 * the unescaped response text to a callback. GetJsonField pulls one field from the first entry of
 * a response's Item array.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Text.RegularExpressions;

public class WWWNetwork : ClassSingleton<WWWNetwork>
{
    public delegate void CALLBACK(string packet, string stageType, int stageNo, int totalCount);
    public delegate void PacketCallBack(string packet);
    public delegate void ServerTimeCallBack(string packet);
    public delegate void CheckNicknameCallBack(string packet, string nickname);
    public enum MSGCODE
    {
        successed = 10000,
        overlap_nickname = 10001,  // 닉네임 중복
        non_user = 10002,  // 유저가 존재하지 않음.
        overlap_udid = 10003,  // Udid가 중복되는 유저가 존재함
        non_user_no = 10004, // 유저번호가 존재하지 않음
        non_rank_plan = 10005, // 지정된 기간·스테이지 등의 랭킹데이터가 존재하지 않음
        non_rank_data = 10006, // 해당 스테이지에 플레이를 한 데이터가 없습니다.
        exception_api = 20000, // 예외 - Log
        disconnect_db = 30001
    }

    /// <summary>
    /// The base address comes from the GAME_SERVER_URL environment variable when set, otherwise
    /// from a fixed default. Request paths are appended directly, so the address must end with a
    /// slash.
    /// </summary>
    private static string ServerURL { get { return System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://billing.server.example/"; } }
    public int MsgCode;
    public string Msg;
    public static bool networkFlag = true;


    public IEnumerator getServerTime(ServerTimeCallBack callback)
    {
        WWW www = new WWW(ServerURL + "GetServerTimer");
        yield return www;
        // On a request error the callback is never called, so a caller waiting on it gets no
        // answer.
        if (www.error != null)
        {
            yield break; // this aborts our routine on error
        }

        string results = Regex.Unescape(www.text);
        callback(results);        
    }    

    public string GetJsonField(JSONObject json, string field)
    {
        string value = string.Empty;
        if (json == null || json["Item"] == null)
        {
            Debug.LogError("Faild Format Json:" + field);
            return string.Empty;
        }

        JSONObject item = json["Item"][0];
        if (item != null)
        {
            JSONObject jsonField = item.GetField(field);
            if (jsonField != null)
                value = jsonField.str;
        }
        // A missing or empty field reads as "0", while a null json or a missing Item array gives
        // an empty string.
        if (string.IsNullOrEmpty(value))
            value = "0";

        return value;
    }

}
