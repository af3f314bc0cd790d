namespace FTP.Logic {
    /// <summary>
    /// A OwnTreeValueVisitor is a method that performs some
    /// function on a given OwnTree element
    /// </summary>
    public delegate void OwnTreeValueVisitor<T>(T nodeData);
}
