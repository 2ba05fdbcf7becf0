using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    #region Delegates

    /// <summary>
    /// Event handler for local link clicked event.
    /// </summary>
    public delegate void TaskGuideLocalLinkClickedEventHandler(object sender, TaskGuideLocalLinkClickEventArgs eventArg);

    /// <summary>
    /// Event handler for url link clicked event.
    /// </summary>
    public delegate void TaskGuideUrlLinkClickedEventHandler(object sender, TaskGuideUrlLinkClickEventArgs eventArg);

    #endregion

    #region General Types

    /// <summary>
    /// Enum to manipulate state of step item
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/GuideDefinition.xsd")]
    public enum selectorStateType
    {
        /// <summary>
        /// disabled
        /// </summary>
        disabled,
        /// <summary>
        /// enabled
        /// </summary>
        enabled,
        /// <summary>
        /// verfied
        /// </summary>
        verified,
        /// <summary>
        /// Verification failed
        /// </summary>
        failedVerification,
        /// <summary>
        /// New Item
        /// </summary>
        @new,
        /// <summary>
        /// Each member name here is the exact text written in guide definition files, so renaming
        /// or reordering members breaks files already saved. The "@" on the member above only lets
        /// C# accept the keyword; the file text is "new". Unknown is the last value, numeric 5.
        /// </summary>
        unknown
    };

    /// <summary>
    /// Specifies the different types of help type
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/GuideDefinition.xsd")]
    public enum HelpType
    {
        /// <summary>
        /// none
        /// </summary>
        none = 0,
        /// <summary>
        /// topic
        /// </summary>
        topic,
        /// <summary>
        /// index
        /// </summary>
        index,
        /// <summary>
        /// tableOfContents
        /// </summary>
        tableOfContents
    };

    /// <summary>
    /// Specifies the different types of icons supported in the Task Guide System
    /// </summary>
    [XmlType(Namespace = "http://tempuri.org/GuideDefinition.xsd")]
    public enum IconType
    {
        /// <summary>
        /// Defines that there is no icons
        /// </summary>
        NoIcon = 0,

        /// <summary>
        /// HelpIcon
        /// </summary>
        HelpIcon = 1,

        /// <summary>
        /// RefreshIcon
        /// </summary>
        RefreshIcon = 2,

        /// <summary>
        /// EditIcon
        /// </summary>
        EditIcon = 3,

        /// <summary>
        /// SearchIcon
        /// </summary>
        SearchIcon = 4,

        /// <summary>
        /// HomeIcon
        /// </summary>
        HomeIcon = 5,

        /// <summary>
        /// DownloadIcon
        /// </summary>
        DownloadIcon = 6,

        /// <summary>
        /// NextStepIcon
        /// </summary>
        NextStepIcon = 7,

        /// <summary>
        /// OffsiteLinkIcon
        /// </summary>
        OffsiteLinkIcon = 8,

        /// <summary>
        /// AboutIcon
        /// </summary>
        AboutIcon = 9,

        /// <summary>
        /// InformationIcon
        /// </summary>
        InformationIcon = 10,

        /// <summary>
        /// DisableIcon
        /// </summary>
        DisableIcon = 11,

        /// <summary>
        /// SaveConfigIcon
        /// </summary>
        SaveConfigIcon = 12,

        /// <summary>
        /// AddAliasIcon
        /// </summary>
        AddAliasIcon = 13,

        /// <summary>
        /// DeleteIcon
        /// </summary>
        DeleteIcon = 14
    }

    #endregion
}
