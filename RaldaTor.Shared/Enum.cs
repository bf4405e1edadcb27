/*
 * Enumerations used across the DTOs and pages. None of them sets explicit values, so each member's
 * number is its position counting from 0; in ApprovalStatus, for example, Pending is 0 and
 * Rejected is 5. Inserting or reordering members changes which member a stored or serialized
 * number maps to.
 */
namespace RaldaTor.Shared.Enum;

public enum AppointmentType
{
    ZALRIVO,
    Concern,
}

public enum ApprovalStatus
{
    Pending,
    Waiting,
    Processing,
    Approved,
    Accepted,
    Rejected,
    Cancelled,
    Canceled,
}

public enum AttendanceState
{
    TimeIn,
    TimeOut,
}

public enum BankType
{
    None,
    BPI,
}

public enum CardStatus
{
    Equal,
    Increase,
    Decrease,
}

public enum DateStatus
{
    Today,
    Weekly,
    Monthly,
    Yearly,
}

public enum DeliveryStatus
{
    Pending,
    Preparing,
    PrepShipment,
    ReadyForPickup,
    InTransit,
    Arrived,
}

public enum DocumentAction
{
    None,
    Generate,
    Enhance,
}

public enum DocumentServiceStatus
{
    Pending,
    FOR_REVISION,
    APPROVED,
    Accepted,
    PAID,
}

public enum EventRecurrenceType
{
    None,
    Weekly,
}

public enum ExpenseCategory
{
}

/// <summary>
/// Members run from MeetingScheduled = 0 to SystemDeployment = 5, then Completed = 6 and Cancelled
/// = 7.
/// </summary>
public enum ProjectStatus
{
    MeetingScheduled,
    GatheringRequirements,
    SystemDesign,
    SystemImplementation,
    SystemTesting,
    SystemDeployment,
    Completed,
    Cancelled,
}

public enum ReceiveStatus
{
    Pending,
    Received,
}

public enum ServiceType
{
    SBCPLUS,
    Retainers,
}

public enum UserRole
{
    Admin,
    CLIENT,
    BranchAccountant,
    WareHouseSupervisor,
}
