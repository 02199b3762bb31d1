// Stand-in for Outlook's interop library (Microsoft.Office.Interop.Outlook): enumerations with Outlook's own numbers.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlAccountType { olExchange = 0, olImap = 1, olPop3 = 2, olHttp = 3, olEas = 4, olOtherAccount = 5 }
    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0, olExchangeDistributionListAddressEntry = 1, olExchangePublicFolderAddressEntry = 2, olExchangeAgentAddressEntry = 3,
        olExchangeOrganizationAddressEntry = 4, olExchangeRemoteUserAddressEntry = 5, olOutlookContactAddressEntry = 10, olOutlookDistributionListAddressEntry = 11,
        olLdapAddressEntry = 20, olSmtpAddressEntry = 30, olOtherAddressEntry = 40
    }
    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum OlCategoryColor
    {
        olCategoryColorNone = 0, olCategoryColorRed = 1, olCategoryColorOrange = 2, olCategoryColorPeach = 3, olCategoryColorYellow = 4, olCategoryColorGreen = 5,
        olCategoryColorTeal = 6, olCategoryColorOlive = 7, olCategoryColorBlue = 8, olCategoryColorPurple = 9, olCategoryColorMaroon = 10, olCategoryColorSteel = 11,
        olCategoryColorDarkSteel = 12, olCategoryColorGray = 13, olCategoryColorDarkGray = 14, olCategoryColorBlack = 15, olCategoryColorDarkRed = 16,
        olCategoryColorDarkOrange = 17, olCategoryColorDarkPeach = 18, olCategoryColorDarkYellow = 19, olCategoryColorDarkGreen = 20, olCategoryColorDarkTeal = 21,
        olCategoryColorDarkOlive = 22, olCategoryColorDarkBlue = 23, olCategoryColorDarkPurple = 24, olCategoryColorDarkMaroon = 25
    }
    /// <summary>
    /// Outlook's OlDefaultFolders has more members than these, such as olFolderConflicts,
    /// olFolderSyncIssues and olPublicFoldersAllPublicFolders; this stub names only the folders
    /// listed here.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderJournal = 11,
        olFolderNotes = 12, olFolderTasks = 13, olFolderDrafts = 16, olFolderJunk = 23
    }
    public enum OlExchangeConnectionMode
    {
        olNoExchange = 0, olOffline = 100, olCachedOffline = 200, olDisconnected = 300, olCachedDisconnected = 400, olCachedConnectedHeaders = 500,
        olCachedConnectedDrizzle = 600, olCachedConnectedFull = 700, olOnline = 800
    }
    public enum OlExchangeStoreType { olPrimaryExchangeMailbox = 0, olExchangeMailbox = 1, olExchangePublicFolder = 2, olNotExchange = 3, olAdditionalExchangeMailbox = 4 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5, olPostItem = 6, olDistributionListItem = 7 }
    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }
    /// <summary>
    /// Outlook's OlSaveAsType also has olVCard (6), olVCal (7) and olICal (8), which this stub
    /// leaves out.
    /// </summary>
    public enum OlSaveAsType { olTXT = 0, olRTF = 1, olTemplate = 2, olMSG = 3, olDoc = 4, olHTML = 5, olMSGUnicode = 9, olMHTML = 10 }
}
