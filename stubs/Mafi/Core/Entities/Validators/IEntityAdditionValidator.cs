// Stand-in for the game's entity validators (not the game's code): checks a request before the entity is added.
namespace Mafi.Core.Entities.Validators
{
    public interface IEntityAdditionValidator<in TRequest>
    {
        EntityValidatorPriority Priority { get; }
        EntityValidationResult CanAdd(TRequest addRequest);
        void PrepareForAdd();
    }
}
