namespace ClientCore
{
    // Named values TalvivioOperationED passes as plain ints; each is the value the matching
    // parameter documents (see SaveMessageDataBase, SendMessage, MyInitializeForwardED and
    // GlobalFunction.AddLsitSignLetters), as FrmCreateViewMessage passes it on the same path.

    /// <summary>VarTypeSaveED of SaveMessageDataBase: a message built from another's ED is saved anew (new GUID).</summary>
    public enum IsAutor { No = 2 }

    /// <summary>1 - attachments are added and (re)signed (VarIsAddFile / VarIsHashSignLetAtt).</summary>
    public enum IsHashSignLetAtt { Add = 1 }

    /// <summary>VarIsTypeSend of MyInitializeForwardED: 2 - reply.</summary>
    public enum ReadMesEncr { Read = 2 }

    /// <summary>Folder (VarIdDirTree) a message goes to: 2 when saved, 3 when sent.</summary>
    public enum TypeMessage { Normal = 2, Service = 3 }

    /// <summary>Attachments taken from files on this computer are signed (VarIsHashSignLetAtt = 1).</summary>
    public static class TypePath { public const int VarComputer = 1; }

    /// <summary>VarIsMainSignLet of AddLsitSignLetters: 1 - the author's (main) signature, 2 - an added one.</summary>
    public enum SignatureType { Author = 1 }
}
