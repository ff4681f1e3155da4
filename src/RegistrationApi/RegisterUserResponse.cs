namespace RegistrationApi
{
    /// <summary>The answer to registering a new user (WebApiDataRegister): 201 when the account was created.</summary>
    public interface RegisterUserResponse
    {
        int ResCode { get; }
    }
}
