using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 新手引导工具
/// </summary>
public static class GuideUtils
{
    /// <summary>
    /// 已完成的引导版本, 登录(1000)和引导回复(1004)时由服务器下发.
    /// </summary>
    public static List<int> guideList;

    /// <summary>
    /// 完成引导: 该版本还没有完成时告诉服务器(CMD.GUIDE), 并记入本地列表, 所以每个版本只发一次.
    /// 服务器回复 1004 新的引导列表, 由 GuideReceive 替换 guideList.
    /// </summary>
    /// <param name="type">引导类型.</param>
    /// <param name="version">引导版本.</param>
    public static void GeTCompleteBoot(GuideType type, int version)
    {
        if (guideList == null)
        {
            guideList = new List<int>();
        }
        if (guideList.Contains(version))
        {
            return;
        }
        guideList.Add(version);
        ServerCore.Send(CMD.GUIDE, ByteBuffer.AllocateObjects((int)type, version), false);
    }
}
