namespace RaldaTor.Shared.Enum;

public enum AppointmentType
{
    BusinessConsultation,
    Concern,
    Free,
    Paid,
    ZALRIVO,
}

public enum ApprovalStatus
{
    Accepted,
    Approved,
    Canceled,
    Cancelled,
    Pending,
    Processing,
    Rejected,
    Waiting,
}

public enum AttendanceState
{
    TimeIn,
    TimeOut,
}

public enum BankType
{
    NA,
    None,
}

public enum CardStatus
{
    Decrease,
    Equal,
    Increase,
}

public enum DateStatus
{
    Monthly,
    Today,
    Weekly,
    Yearly,
}

public enum DeliveryStatus
{
    Arrived,
    InTransit,
    Pending,
    PrepShipment,
    Preparing,
    ReadyForPickup,
}

public enum DocumentAction
{
    Enhance,
    Generate,
    None,
}

public enum DocumentServiceStatus
{
    APPROVED,
    Accepted,
    FOR_REVISION,
    PAID,
    Pending,
}

public enum EventRecurrenceType
{
    None,
    Weekly,
}

public enum ExpenseCategory
{
}

public enum ProjectStatus
{
    Cancelled,
    Completed,
    GatheringRequirements,
    MeetingScheduled,
    SystemDeployment,
    SystemDesign,
    SystemImplementation,
    SystemTesting,
}

public enum ReceiveStatus
{
    Pending,
    Received,
}

public enum ServiceType
{
    Retainers,
    SBCPLUS,
}

public enum UserRole
{
    Admin,
    BranchAccountant,
    Client,
    WareHouseSupervisor,
}
