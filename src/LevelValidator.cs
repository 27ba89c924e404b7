/// <summary>
/// Base for checks that accept or reject a generated level by returning a bool.
/// </summary>
public abstract class LevelValidator
{
    protected int[] parameters;

    public abstract bool Validate(LevelModel levelModel, int parameter = -1);

    protected LevelValidator(params int[] parameters)
    {
        this.parameters = parameters;
    }
}
