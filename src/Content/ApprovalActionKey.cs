/*
 * Defines the action strings that an approval subscriber can send back: approve, reject or start.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of actions which an approval subscriber requested in response to a notification.
/// </summary>
internal static class ApprovalActionKey
{
    public const string Approve = "approve";

    public const string Reject = "reject";

    public const string Start = "start";
}
