/*
 * Wraps a single version string for transfer between components.
 */
using System;

namespace SharedLibrary.Dto
{
    public class VersionDto
    {
        public string Version { get; set; }
    }
}
