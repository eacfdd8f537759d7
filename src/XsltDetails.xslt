<?xml version="1.0" encoding="utf-8"?>
<!--
  The movie table: one row per movie. genre is the movie's first genre; titlesort is the movie's
  titlesort, or its title where titlesort is empty; titlefirstletter is the first character of that
  titlesort in upper case, or "0-9" for a digit.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <NewDataSet>
      <xsl:for-each select="movies/movie">
        <xsl:variable name="sorttitle">
          <xsl:choose>
            <xsl:when test="string(titlesort) != ''"><xsl:value-of select="titlesort"/></xsl:when>
            <xsl:otherwise><xsl:value-of select="title"/></xsl:otherwise>
          </xsl:choose>
        </xsl:variable>
        <xsl:variable name="first" select="translate(substring($sorttitle, 1, 1), 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ')"/>
        <movie>
          <id><xsl:value-of select="id"/></id>
          <index><xsl:value-of select="index"/></index>
          <title><xsl:value-of select="title"/></title>
          <titlesort><xsl:value-of select="$sorttitle"/></titlesort>
          <coverfront><xsl:value-of select="coverfront"/></coverfront>
          <coverback><xsl:value-of select="coverback"/></coverback>
          <backdrop><xsl:value-of select="backdrop"/></backdrop>
          <plot><xsl:value-of select="plot"/></plot>
          <runtime><xsl:value-of select="runtime"/></runtime>
          <year><xsl:value-of select="year"/></year>
          <mpaarating><xsl:value-of select="mpaarating"/></mpaarating>
          <format><xsl:value-of select="format"/></format>
          <genre><xsl:value-of select="genres/genre[1]"/></genre>
          <studio><xsl:value-of select="studio"/></studio>
          <titlefirstletter>
            <xsl:choose>
              <xsl:when test="$first != '' and contains('0123456789', $first)">0-9</xsl:when>
              <xsl:otherwise><xsl:value-of select="$first"/></xsl:otherwise>
            </xsl:choose>
          </titlefirstletter>
          <seenit><xsl:value-of select="seenit"/></seenit>
          <location><xsl:value-of select="location"/></location>
          <storagedevice><xsl:value-of select="storagedevice"/></storagedevice>
          <storageslot><xsl:value-of select="storageslot"/></storageslot>
        </movie>
      </xsl:for-each>
    </NewDataSet>
  </xsl:template>
</xsl:stylesheet>
