/*
 * Groups the printer command families behind ICommands; each property builds a new command object
 * on every access, so nothing is shared between calls, and Initialize returns ESC followed by 64.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    public class EpsonCommands : BaseCommands, ICommands
    {
        public byte[] Initialize() => new byte[] { ESC, 64 };

        public ICharacterCommands CharacterCommands => new CharacterCommands();

        public IImageCommands ImageCommands => new ImageCommands();

        public ILineSpacingCommands LineSpacing => new LineSpacingCommands();

        public IPositionCommands PostionCommands => new PositonCommands();

        public IPrintCommands PrintCommands => new PrintCommands();

        public IQrCodeCommands QrCodeCommands => new QrCodeCommands();
    }
}
