/// <summary>
/// Selection callback carrying an untyped parameter object, which implementers must cast to the
/// type they expect.
/// </summary>
public interface ICharaArchivePushButton {
    void OnSelectButton(object in_param);
}
