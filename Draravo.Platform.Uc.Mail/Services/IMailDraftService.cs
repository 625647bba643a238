/*
 * Contract for turning a draft request into a saved message opened for editing.
 */
using UcMailDraftRequest = Draravo.Platform.Uc.Mail.Models.MailDraftRequest;

namespace Draravo.Platform.Uc.Mail.Services
{
    public interface IMailDraftService
    {
        void CreateAndOpenDraft(UcMailDraftRequest request);
    }
}
