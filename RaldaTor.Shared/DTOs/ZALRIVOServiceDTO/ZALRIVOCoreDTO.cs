/*
 * Shapes for the ZALRIVOCore service. They cover a create request; a project read with milestone
 * dates, comments and per-status history; and an availed-project summary that joins client
 * details, comments, a timeline and project status items. Each status item points at a timeline
 * item through TimelineItemId.
 */
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.BuilderDTO.TimelineDTO;
using RaldaTor.Shared.DTOs.CommentDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

/// <summary>
/// Same three properties as CreateBizPlanDTO, under the same names.
/// </summary>
public class CreateZALRIVOCoreDTO
{
    public int BizId { get; set; }
    public RegisterBizDTO RegisterBiz { get; set; } = new();
    public int ServiceId { get; set; }
}

public class CurrentCommitment
{
    public DateTime? CommitmentDate { get; set; }
    public string CommitmentMessage { get; set; } = string.Empty;
}

public class GetProjectAvailedDTO
{
    public float Amount { get; set; }
    public string ClientBusinessName { get; set; } = string.Empty;
    public string ClientContact { get; set; } = string.Empty;
    public string ClientEmail { get; set; } = string.Empty;
    public string ClientName { get; set; } = string.Empty;
    public string ClientNatureOfBusiness { get; set; } = string.Empty;
    public List<GetCommentsDTO> Comments { get; set; } = new();
    public DateTime DateAvailed { get; set; }
    public int Id { get; set; }
    public DateTime LastUpdateDate { get; set; }
    public string ProjectStatusTitle { get; set; } = string.Empty;
    public string ServiceName { get; set; } = string.Empty;
    public GetTimelineDTO? Timeline { get; set; }
    public GetZALRIVOProjectDTO? ZALRIVOProject { get; set; }
}

public class GetZALRIVOCoreDTO
{
    public int AvailedServiceId { get; set; }
    public List<GetCommentsDTO> Comments { get; set; } = new();
    public CurrentCommitment? CurrentCommitment { get; set; }
    /// <summary>
    /// DateOfCompletion, FirstDraft, SecondPresentation and TrainingSupport are non-nullable, so an
    /// unset one reads as DateTime.MinValue. The commitment and status dates are nullable instead.
    /// </summary>
    public DateTime DateOfCompletion { get; set; }
    public DateTime FirstDraft { get; set; }
    public string? ProjectLink { get; set; }
    public ProjectStatus ProjectStatus { get; set; }
    public DateTime SecondPresentation { get; set; }
    /// <summary>
    /// Written as ZALRIVOCoreDTO.StatusDetails because StatusDetails is nested inside the
    /// ZALRIVOCoreDTO class below.
    /// </summary>
    public List<ZALRIVOCoreDTO.StatusDetails> StatusDetails { get; set; } = new();
    public DateTime TrainingSupport { get; set; }
}

public class ZALRIVOCoreDTO
{
    public class StatusDetails
    {
        public DateTime? DateOfStatus { get; set; }
        public string StatusMessage { get; set; } = string.Empty;
    }
}

/// <summary>
/// Declared in this namespace, so Timeline on GetProjectAvailedDTO binds to this type ahead of any
/// same-named type from the imported namespaces.
/// </summary>
public class GetTimelineDTO
{
    public List<TimelineItemDTO> TimelineItems { get; set; } = new();
}

public class GetZALRIVOProjectDTO
{
    public List<string> ProjectLinks { get; set; } = new();
    public List<GetZALRIVOProjectStatusItemDTO> ZALRIVOProjectStatusItems { get; set; } = new();
}

public class GetZALRIVOProjectStatusItemDTO
{
    /// <summary>
    /// Nullable, so an item can exist without a completion date.
    /// </summary>
    public DateTime? DateCompletion { get; set; }
    public int Id { get; set; }
    public int TimelineItemId { get; set; }
}
