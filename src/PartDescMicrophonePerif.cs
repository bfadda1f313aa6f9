/*
 * Catalogue record of a microphone.
 */
public class PartDescMicrophonePerif : PartDesc
{
}
