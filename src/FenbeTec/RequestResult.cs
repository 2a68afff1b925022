namespace FenbeTec
{
    public enum RequestResult { Success, Fail, Empty }
}
