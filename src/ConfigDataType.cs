/// <summary>The config tables; each is the file Config/{name}.txt under Resources.</summary>
public enum ConfigDataType
{
    Virus,
}
