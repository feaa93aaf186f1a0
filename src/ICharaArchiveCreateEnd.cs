/// <summary>
/// Callback carrying an untyped parameter object, which implementers must cast to the type they
/// expect.
/// </summary>
public interface ICharaArchiveCreateEnd {
    void OnCreateEnd(object in_param);
}
