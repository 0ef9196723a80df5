// Stand-in for the game's entity validators (not the game's code): whether an entity may be added, and why not.
using Mafi.Localization;

namespace Mafi.Core.Entities.Validators
{
    public readonly struct EntityValidationResult
    {
        public static readonly EntityValidationResult Success = new EntityValidationResult(true, LocStrFormatted.Empty);

        public readonly bool IsSuccess;
        public readonly LocStrFormatted ErrorMessage;

        private EntityValidationResult(bool isSuccess, LocStrFormatted errorMessage)
        {
            IsSuccess = isSuccess;
            ErrorMessage = errorMessage;
        }

        public static EntityValidationResult CreateError(LocStrFormatted message) => new EntityValidationResult(false, message);

        public override string ToString() => IsSuccess ? "success" : "error: " + ErrorMessage;
    }
}
