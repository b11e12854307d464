/*
 * Same numbers as NoticeMessageType: ALL is -1 and the rest are powers of two.
 */
namespace LorneRen.Model
{
    public enum RWMsgType
    {
        ALL = -1,
        Readed = 1,
        Today = 2,
        Audit = 4,
        MyMsg = 8,
        MyAudit = 16
    }
}
