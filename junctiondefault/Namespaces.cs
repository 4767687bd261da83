namespace FileFormat
{
}
